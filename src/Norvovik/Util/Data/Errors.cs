/*
 * Turns exceptions into readable reports for the user. DisplayError collects the message, type and
 * source of the exception. For a SqlException it adds the error number, the SQL last recorded in
 * DAL.LastSql, the line number and each server error message. It then appends the target site and
 * stack trace and shows the whole report in a modal ErrHandler dialog.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Threading;

namespace Norvovik.Util.Data {
  /// <summary>
  /// Errors displays details of exceptions which occur in the application.
  /// </summary>
  /// <remarks>
  /// This class need not be instantiated, simply use the static methods
  /// when required.
  /// </remarks>
  public class Errors {
    /// <summary>
    /// The private constructor keeps the class to its static methods.
    /// </summary>
    private Errors() {}

    public static void DisplayError(Exception e) {
      string sFullMessage = "Message:\r\n\t" + e.Message;
      // Any failure while building the report, such as a null TargetSite on an exception that was
      // never thrown, is swallowed. The dialog then shows whatever had been gathered up to that
      // point.
      try {
        sFullMessage += "\r\n";
        sFullMessage += "\r\n";
        sFullMessage += "Type:\r\n\t" + e.GetType().Name;
        sFullMessage += "\r\n";
        sFullMessage += "\r\n";
        sFullMessage += "Source:\r\n\t" + e.Source;
        sFullMessage += "\r\n";
        sFullMessage += "\r\n";
        if (e is SqlException) {
          var sqE = (SqlException)e;
          sFullMessage += "SQL error number:\r\n\t" + sqE.Number;
          sFullMessage += "\r\n";
          // The SQL section appears only when LastSql holds text. That is the last statement DAL
          // prepared, which is not necessarily the one that failed.
          if (DAL.LastSql != "")
          {
            sFullMessage += "SQL:\r\n\t" + DAL.LastSql;
            sFullMessage += "\r\n";
          }
          sFullMessage += "Line number:\r\n\t" + sqE.LineNumber;
          sFullMessage += "\r\n";
          sFullMessage += "Sql errors:\r\n\t";
          foreach (SqlError se in sqE.Errors) {
            sFullMessage += se.Message + "\r\n\t";
          }
          sFullMessage += "\r\n";
          sFullMessage += "\r\n";
        }
        sFullMessage += "Target site:\r\n\t" + e.TargetSite.Name;
        sFullMessage += "\r\n";
        sFullMessage += "\r\n";
        sFullMessage += "Target site declaring type:\r\n\t" + e.TargetSite.DeclaringType.Name;
        sFullMessage += "\r\n";
        sFullMessage += "\r\n";
        sFullMessage += "Stack trace:\r\n\t" + e.StackTrace;
        sFullMessage += "\r\n";
      }
      catch {}
      // The dialog is disposed once it closes.
      using (var eInfo = new Norvovik.Util.Forme.ErrHandler()) {
        eInfo.ErrText = sFullMessage;
        Thread.Sleep(100);
        eInfo.ShowDialog();
      }
    }

    public static void EvidentirajGresku(Exception e, string opis) {
      var sb = new StringBuilder();
      sb.Append("Opis:" + Environment.NewLine + Environment.NewLine);
      sb.Append(opis + Environment.NewLine + Environment.NewLine);
      sb.Append("Source:" + Environment.NewLine + Environment.NewLine);
      sb.Append(e.Source + Environment.NewLine + Environment.NewLine);
      sb.Append("Target site:" + Environment.NewLine + Environment.NewLine);
      sb.Append(e.TargetSite + Environment.NewLine + Environment.NewLine);
      sb.Append("Exception message:" + Environment.NewLine + Environment.NewLine);
      sb.Append(e.Message + Environment.NewLine + Environment.NewLine);
      sb.Append("Stack trace:" + Environment.NewLine + Environment.NewLine);
      sb.Append(e.StackTrace + Environment.NewLine);
    }
  }
}

/*
 * Stores and reads signing certificates in a Sertifikati table keyed by Pib and Stamp, over the
 * system connection the factory provides. The constructor chooses OleDb when the system connection
 * string names an .mdb file and SQL otherwise; that choice only selects the CREATE TABLE
 * statement. Add and AddList upsert by key, and AddList also creates the table when it is missing
 * and skips unchanged rows. GetSertifikat creates the table once when the query reports it
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Norvovik.Util;
using Fiskalizacija.Data;
using Fiskalizacija.Models;
using Sertifikat = Fiskalizacija.Models.Sertifikat;

namespace VelriTec.Data;

public class SertifikatRepository : ICertificateRepository
{
  private readonly IConnectionFactoryNorvovik _connectionFactory;
  /// <summary>
  /// Changed only by the constructor; KreirajTabele reads it to pick the table dialect.
  /// </summary>
  private readonly TipKonekcije _tipKon = TipKonekcije.Sql;

  public SertifikatRepository(IConnectionFactoryNorvovik connectionFactory)
  {
    _connectionFactory = connectionFactory;

    if (_connectionFactory == null)
      throw new ArgumentNullException(nameof(connectionFactory));

    // ToUpper makes the match case-insensitive, and ".MDB" may appear anywhere in the string.
    if (_connectionFactory.GetNorvovikSysConnectionString().ToUpper().Contains(".MDB"))
    {
      _tipKon = TipKonekcije.Oledb;
    }
  }

  /// <summary>
  /// Upsert by Pib and Stamp: an existing row gets every other column overwritten, otherwise a row
  /// is inserted. Returns the argument itself and does not create the table.
  /// </summary>
  public async Task<Sertifikat> Add(Sertifikat sertifikat)
  {
    const string sql = "select * from Sertifikati where Pib = @pib and Stamp = @stamp ;";
    using (var con = _connectionFactory.GetOpenNorvovikSysConnection())
    {
      var s = await con.QueryFirstOrDefaultAsync<Sertifikat>(sql, new { pib = sertifikat.Pib, stamp = sertifikat.Stamp });
      if (s != null)
      {
        if (sertifikat is { } && s.Pib == sertifikat.Pib)
        {
          var update = @"UPDATE Sertifikati set [FileName] = @fileName, [Base64] = @base64, [Password] = @password, [ValidTo] = @validTo, [Thumbprint] = @thumbprint, [Name] = @name Where [Pib] = @pib and [Stamp] = @stamp";
          await con.ExecuteAsync(update, new
          {
            fileName = sertifikat.FileName,
            base64 = sertifikat.Base64,
            password = sertifikat.Password,
            validTo = sertifikat.ValidTo,
            thumbprint = sertifikat.Thumbprint,
            name = sertifikat.Name,
            pib = sertifikat.Pib,
            stamp = sertifikat.Stamp
          });
        }
      }
      else
      {
        var insert = @"INSERT INTO Sertifikati ([Pib], [Stamp], [FileName], [Base64], [Password], [ValidTo], [Thumbprint], [Name]) values (@pib, @stamp, @fileName, @base64, @password, @validTo, @thumbprint, @name)";

        await con.ExecuteAsync(insert, new
        {
          pib = sertifikat.Pib,
          stamp = sertifikat.Stamp,
          fileName = sertifikat.FileName,
          base64 = sertifikat.Base64,
          password = sertifikat.Password,
          validTo = sertifikat.ValidTo,
          thumbprint = sertifikat.Thumbprint,
          name = sertifikat.Name
        });
      }
      return sertifikat;
    }
  }

  /// <summary>
  /// Returns only the certificates that were inserted or changed; those whose stored row is
  /// identical are left out.
  /// </summary>
  public async Task<List<Sertifikat>> AddList(IEnumerable<Sertifikat> sertifikati)
  {
    const string sql = "select * from Sertifikati where Pib = @pib AND Stamp = @stamp ;";

    var res = new List<Sertifikat>();
    using (var con = _connectionFactory.GetOpenNorvovikSysConnection())
    {
      if (!NorvovikKonekcija.TabelaPostoji("Sertifikati", con, _tipKon))
      {
        KreirajTabele(con);
      }

      foreach (var sert in sertifikati)
      {
        var s = await con.QueryFirstOrDefaultAsync<Sertifikat>(sql, new { pib = sert.Pib, stamp = sert.Stamp });

        if (s is not null)
        {
          if (sert is { } && s.Pib == sert.Pib && s.Stamp == sert.Stamp)
          {
            // An identical stored row needs no write and is not reported as changed.
            if (s.Base64 == sert.Base64 && s.Password == sert.Password 
                                        && s.ValidTo == sert.ValidTo && s.Thumbprint == sert.Thumbprint
                                        && s.FileName == sert.FileName && s.Name == sert.Name)
            {
              continue;
            }

            const string update = "UPDATE Sertifikati set [Filename] = @fileName, [Base64] = @base64, [Password] = @password, [ValidTo] = @validTo, [Thumbprint] = @thumbprint, [Name] = @name Where [Pib] = @pib and [Stamp] = @stamp";
            await con.ExecuteAsync(update, new
            {
              fileName = sert.FileName,
              base64 = sert.Base64,
              password = sert.Password,
              validTo = sert.ValidTo,
              thumbprint = sert.Thumbprint,
              name = sert.Name,
              pib = sert.Pib,
              stamp = sert.Stamp
            });
            res.Add(sert);
          }
        }
        else
        {
          // New rows with a blank Pib or one over 13 characters are skipped, matching the
          // VARCHAR(13) key of the OleDb schema; updates are not checked this way.
          if (string.IsNullOrWhiteSpace(sert.Pib) || sert.Pib.Length > 13)
            continue;

          const string insert = "INSERT INTO Sertifikati ([Pib], [Stamp], [FileName], [Base64], [Password], [ValidTo], [Thumbprint], [Name]) values (@pib, @stamp, @fileName, @base64, @password, @validTo, @thumbprint, @name)";

          await con.ExecuteAsync(insert, new
          {
            pib = sert.Pib,
            stamp = sert.Stamp,
            fileName = sert.FileName,
            base64 = sert.Base64,
            password = sert.Password,
            validTo = sert.ValidTo,
            thumbprint = sert.Thumbprint,
            name = sert.Name
          });
          res.Add(sert);
        }
      }
      return res;
    }
  }

  /// <summary>
  /// Returns the certificate or null. A missing table is created once and the query retried; the
  /// new table is empty, so that retry returns null. Other database errors reach the caller.
  /// </summary>
  public async Task<Sertifikat> GetSertifikat(string pib, bool stamp)
  {
    const string sql = "select * from Sertifikati where Pib = @pib and Stamp = @stamp;";
    using (var con = _connectionFactory.GetOpenNorvovikSysConnection())
    {
      var prosao = false;

      while (true)
      {
        try
        {
          var sert = await con.QueryFirstOrDefaultAsync<Sertifikat>(sql, new { pib, stamp });
          if (sert is not null) return sert;
          break;
        }
        catch (OleDbException ex)
        {
          var dbError = ex.Errors.Cast<OleDbError>().FirstOrDefault();
          if (dbError.SQLState == "3078" && prosao == false)
          {
            KreirajTabele(con);
            prosao = true;
            continue;
          }
          // A second missing-table report after creation ends the loop with null instead of
          // throwing.
          if (dbError.SQLState != "3078")
            throw;
          break;
        }
        catch (SqlException ex)
        {
          var sqlError = ex.Errors.Cast<SqlError>().FirstOrDefault();

          if (sqlError.Number == 208 && prosao == false)
          {
            KreirajTabele(con);
            prosao = true;
            continue;
          }
          if (sqlError.Number != 208)
            throw;
          break;
        }
        catch (Exception)
        {
          // Any other error is passed on to the caller, so it is not mistaken for a missing
          // certificate.
          throw;
        }
      }

      return null;
    }
  }

  /// <summary>
  /// Uses Sertifikat.CreateTableSql for SQL Server and a fixed statement for OleDb. Unlike the
  /// lookups table creator, errors propagate to the caller.
  /// </summary>
  private void KreirajTabele(IDbConnection con)
  {
    var sql = Sertifikat.CreateTableSql();

    if (_tipKon == TipKonekcije.Oledb)
      sql = "CREATE TABLE Sertifikati ([Pib] VARCHAR(13) NOT NULL, [Stamp] BIT, [FileName] NVARCHAR(250), [ValidTo] DATETIME, [Base64] LONGTEXT, [Thumbprint] VARCHAR(40), [Password] NVARCHAR(20) NOT NULL, [Name] NVARCHAR(250), CONSTRAINT PK_Sertifikati Primary Key (Pib, Stamp))";
    try
    {
      con.Execute(sql);
    }
    catch (Exception)
    {
      throw;
    }
  }
}

/*
 * Dumps the contents of a 1C file database to an indented UTF-8 XML file through the
 * V83.COMConnector COM object, using late-bound dynamic calls. The public Export creates a private
 * helper, connects it, then writes the dump; Connect must run first because the helper's Export
 * reads the stored connection. Each catalog becomes a catalog element with one item per row. Each
 * document row becomes a document element whose columns are attributes, and tabular-section
 * columns are expanded into line elements from a second query filtered by the row's Ref value.
 */
using System.IO;
using System.Xml;
using System.Data.SqlClient;
using System;
using System.Text;
using Microsoft.Win32;
using System.Linq;

namespace Norvovik.Integracija1c
{
    [Obsolete("Nije moguće za sad konektovati se na COMConnector")]
    public class Export1CToXml
    {

        /// <summary>
        /// Each call builds a fresh helper, so every export opens its own COM connection before
        /// writing.
        /// </summary>
        public  void Export(string baza = @"F:\1c\NORVOVIK1C",string user="Admin", string pass = "", string xmlFilePath = @"f:\1cbackup\Norvovik1c.xml")
        {
            Export1C Test = new Export1C();
            Test.Connect(baza,user,pass);
            Test.Export(xmlFilePath);
        }



        private class Export1C
        {

            /// <summary>
            /// Remains null until Connect succeeds; calling Export first makes the dynamic member
            /// access throw a runtime binder exception.
            /// </summary>
            private dynamic Connection;

            public void Connect(string path, string user="", string password="")
            {
                // Creating the instance fails if the connector's ProgID is not registered on the
                // machine.
                dynamic oComConnector = Activator.CreateInstance(Type.GetTypeFromProgID("V83.COMConnector"));
                // Example: a path with user Admin and an empty password yields
                // File=path;Usr=Admin, because empty credentials are left out.
                var conn = String.Format("File={0}", path);
                if (user != "")
                    conn += String.Format(";Usr={0}", user);
                if (password != "")
                    conn += String.Format (";Pwd={0}", password);

                // The returned connection serves every later metadata, query and XMLString call.
                Connection = oComConnector.Connect(conn);
            }

            public void Export(string path)
            {
                // Creates the file at path, or overwrites it if it already exists.
                XmlTextWriter xml = new XmlTextWriter(path, Encoding.UTF8);
                try
                {
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("database");

                // Catalogs are written first, and documents follow under the same database root
                // element.
                foreach (var o in Connection.Metadata.Catalogs)
                {
                    xml.WriteStartElement("catalog");

                    xml.WriteAttributeString("name", o.Name);

                    dynamic query = Connection.NewObject("Query");
                    // The catalog name is appended directly to the query text, so this query
                    // selects every row and column of that catalog.
                    query.Text = @"select * from catalog."+o.Name;
                    // Unload turns the result into a value table that the loops below read by row
                    // and column index.
                    dynamic res=query.Execute().Unload();

                    for (int i = 0; i < res.Count(); i++)
                    {
                        xml.WriteStartElement("item");
                        for (int k = 0; k < res.Columns.Count(); k++)
                        {
                            xml.WriteStartElement("attribute");
                            xml.WriteAttributeString("name", res.Columns.Get(k).Name);
                            // XMLString converts each cell, including references and dates, into
                            // its 1C XML string form.
                            xml.WriteAttributeString("value", Connection.XMLString(res.Get(i).Get(k)));
                            xml.WriteEndElement();
                        }

                        xml.WriteEndElement();
                    }

                    xml.WriteEndElement();

                }
                
                // Document elements sit directly under the root beside the catalogs, one element
                // per row rather than one per document type.
                foreach (var o in Connection.Metadata.Documents)
                {
                    dynamic query = Connection.NewObject("Query");
                    query.Text = @"select * from document." + o.Name;
                    dynamic res = query.Execute().Unload();

                    for (int p = 0; p < res.Count(); p++)
                    {
                        xml.WriteStartElement("document");
                        xml.WriteAttributeString("name", o.Name);
                        // Reset for each row; it keeps that row's reference so later
                        // tabular-section columns of the same row can filter by it.
                        dynamic Ref = null;
                        for (int j = 0; j < res.Columns.Count(); j++){
                            xml.WriteStartElement("attribute");
                            string typ = res.Columns.Get(j).Name;
                            xml.WriteAttributeString("name", typ);

                            // A column whose name matches one of the document's tabular sections
                            // is expanded into lines; any other column is written as a plain
                            // value.
                            dynamic section = o.TabularSections.Find(typ);

                            if (section == null)
                            {
                                xml.WriteAttributeString("value", Connection.XMLString(res.Get(p).Get(j)));

                                if(typ=="Ref")
                                    Ref = res.Get(p).Get(j);
                            }
                            else
                            {
                                dynamic queryt = Connection.NewObject("Query");
                                // Example: a document Invoice with section Goods gives select *
                                // from document.Invoice.Goods as lines where lines.Ref=&Ref.
                                queryt.Text = @"select * from document." + o.Name + "." + typ + " as lines where lines.Ref=&Ref";
                                queryt.SetParameter("Ref", Ref);
                                dynamic rest = queryt.Execute().Unload();

                                for (int y = 0; y < rest.Count(); y++)
                                {
                                    // Section rows nest inside the column's attribute element,
                                    // which therefore carries a name but no value attribute.
                                    xml.WriteStartElement("line");
                                    for (int i = 0; i < rest.Columns.Count(); i++)
                                    {
                                        xml.WriteStartElement("attribute");
                                        xml.WriteAttributeString("name", rest.Columns.Get(i).Name);
                                        String value = Connection.XMLString(rest.Get(y).Get(i));
                                        xml.WriteAttributeString("value", value);
                                        xml.WriteEndElement();
                                    }
                                    xml.WriteEndElement();
                                }
                            }
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                    }
                }
                // The writer is always closed; an exception from any query
                // leaves the file incomplete.
                xml.WriteEndElement();
                xml.WriteEndDocument();
                }
                finally
                {
                    // Runs even when a query throws, so the file handle is released in every case.
                    xml.Close();
                }
            }
        }
    }
}

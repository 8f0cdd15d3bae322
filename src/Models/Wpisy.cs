/*
 * Keeps the shared in-memory list of entries and mirrors it to an XML file with LINQ to XML. The
 * constructor loads any existing file, Dodaj appends and by default rewrites the whole file, and
 * Liczba with the indexer give read access by position. Every public access locks the list itself,
 * so requests sharing one instance see consistent counts and elements. After construction entries
 * are only appended, so an index below a count already read stays valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Xml.Linq;


namespace MojaPierwszaAplikacjaAspNet.Models
{
    public class Wpisy
    {
        private List<Wpis> wpisy = new List<Wpis>();


        private string nazwaPlikuXml = "d:\\wpisy.xml";

        /// <summary>
        /// When false, Dodaj only updates memory and the caller must call ZapiszDoPlikuXml to
        /// persist.
        /// </summary>
        public bool ZapiszDoPlikuPoKażdymDodaniuWpisu = true;

        public Wpisy(string nazwaPlikXml = null)
        {
            if (nazwaPlikXml != null) this.nazwaPlikuXml = nazwaPlikXml;

            // Passing the raw argument is enough, because a null falls back to the field inside
            // czytajZPlikuXml. A missing or unreadable file is logged and leaves the list empty.
            czytajZPlikuXml(nazwaPlikXml);
        }

        public void Dodaj(Wpis nowyWpis)
        {
            // The lock is released before saving, so the save may also include entries another
            // request added in the meantime.
            lock (wpisy) wpisy.Add(nowyWpis);

            if (ZapiszDoPlikuPoKażdymDodaniuWpisu)

            ZapiszDoPlikuXml();
        }

        public int Liczba
        {
            get { lock (wpisy) return wpisy.Count; }
        }

        public Wpis this[int i]
        {
            get { lock (wpisy) return wpisy[i]; }
        }

        //---------------------

        public bool ZapiszDoPlikuXml(string nazwaPlikuXml = null)
        {
            //Wykorzystanie LINQ TO XML

            if (nazwaPlikuXml == null) nazwaPlikuXml = this.nazwaPlikuXml;

            if (string.IsNullOrWhiteSpace(nazwaPlikuXml)) return false;

            // Requests share one list: saves wait for each other and for additions.
            lock (wpisy)
            try
            {
                XDocument document = new XDocument(
                                           new XDeclaration("1.0", "utf-8", "yes"),

                                             new XComment("Plik utworzony przez KsięgaGości: " + DateTime.Now.ToString()),

                                           new XElement("Wpisy",
                                               from wpis in wpisy
                                               select new XElement("Wpis",
                                                        new XElement("NazwaUżytkownika", wpis.NazwaUżytkownika),
                                                        new XElement("Treść", wpis.Treść),
                                                        new XElement("Data", wpis.Data),
                                                        new XElement("AdresIP", wpis.AdresIP)))

                                           );
                
                // Each save overwrites the file with the complete list, not just the newest entry.
                document.Save(nazwaPlikuXml);


                return true;
            }
            catch(Exception ex)
            {
                Global.Log("Błąd podczas zapisywania pliku XML: " + ex.Message);
                return false;
            }
            
        }

        private bool czytajZPlikuXml(string nazwaPliku = null)
        {
            if (nazwaPliku == null) nazwaPliku = this.nazwaPlikuXml;

            if (string.IsNullOrWhiteSpace(nazwaPliku)) return false;

            try
            {
                XDocument xdocument = XDocument.Load(nazwaPliku);

                // The query is deferred and runs inside AddRange, so a missing child element or an
                // unparsable Data value throws there and is handled by the catch below.
                IEnumerable<Wpis> wynik = from wpisXml in xdocument.Descendants("Wpis")
                                          select new Wpis(                                             
                                              wpisXml.Element("NazwaUżytkownika").Value,
                                              wpisXml.Element("Treść").Value,
                                              DateTime.Parse(wpisXml.Element("Data").Value),
                                              wpisXml.Element("AdresIP").Value
                                          );

                wpisy.Clear();
                wpisy.AddRange(wynik);

                return true;
            }
            catch(Exception ex)
            {
                Global.Log("Błąd podczas odczytu pliku XML: " + ex.Message);
                return false;
            }

        }

    }
}

/*
 * Stores entries as plain text lines in one fixed file, separate from the XML store. Both write
 * methods first copy the current file to a .bak beside it, overwriting the previous backup, then
 * replace or append; any I/O error is logged through Global.Log and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;


namespace MojaPierwszaAplikacjaAspNet
{
    public static class PlikTekstowy
    {
        private const string nazwaPliku_WpisyTxt = "d:\\wpisy.txt";


        public static void Backup()
        {
            // On the first write there is nothing to back up, so the copy is skipped.
            if (File.Exists(PlikTekstowy.nazwaPliku_WpisyTxt))

                File.Copy( PlikTekstowy.nazwaPliku_WpisyTxt, 
                          PlikTekstowy.nazwaPliku_WpisyTxt+ ".bak", 
                          true);  //overwrite the file!
        }


        public static bool ZapiszDoPliku(List<string> wpisy)
        {
            try
            {
                // Called inside the try, so a failed backup aborts the write and returns false.
                PlikTekstowy.Backup();

                File.WriteAllLines(PlikTekstowy.nazwaPliku_WpisyTxt, 
                    wpisy.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                Global.Log(ex.Message);
                return false;
            }
        }

        public static bool DopiszDoPliku( string nowyWpis)
        {
            try
            {
                PlikTekstowy.Backup();

                string tekstCR = nowyWpis + "\r\n";
                File.AppendAllText(nazwaPliku_WpisyTxt, tekstCR);
                return true;
            }
            catch (Exception ex)
            {
                Global.Log(ex.Message);
                return false;
            }
        }

        public static List<string> WczytajZPliku()
        {
            try
            {
                return File.ReadAllLines(nazwaPliku_WpisyTxt).ToList();

            }

            catch (Exception ex)
            {
                Global.Log(ex.Message);
                // Callers get null rather than an empty list when the file is missing or
                // unreadable, and must check for it.
                return null;
            }
        }
    }

}

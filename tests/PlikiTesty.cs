/*
 * Checks the guestbook's file storage: Wpisy saving entries as XML and loading them back, its
 * handling and logging of read errors, and PlikTekstowy's text file with its backup copy. Every
 * test starts from the constructor, which removes each file the tests write. Parallel runs are
 * turned off because the tests share these fixed names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MojaPierwszaAplikacjaAspNet.Models;
using Xunit;

// Wpisy, PlikTekstowy and Global.Log use fixed file names in the working directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MojaPierwszaAplikacjaAspNet.Tests
{
    public class PlikiTesty
    {
        public PlikiTesty()
        {
            // xUnit builds a new instance for every test, so this runs before each one;
            // File.Delete does nothing when a file is missing.
            foreach (string plik in new[] { "d:\\wpisy.xml", "d:\\log.txt", "d:\\wpisy.txt", "d:\\wpisy.txt.bak", "inny.xml" })
                File.Delete(plik);
        }

        [Fact]
        public void WpisyZapisaneWracająWKolejności()
        {
            Wpisy wpisy = new Wpisy();
            wpisy.Dodaj(new Wpis("Ala", "Pierwszy", DateTime.Now, "127.0.0.1"));
            // The second entry carries & and < so that the read-back shows they survive XML
            // escaping.
            wpisy.Dodaj(new Wpis("Ola", "Drugi & <b>", DateTime.Now.AddDays(-1), "::1"));

            // A fresh Wpisy reads the default file, so matching both entries shows that Dodaj
            // saved after each add.
            Wpisy wczytane = new Wpisy();
            Assert.Equal(2, wczytane.Liczba);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(wpisy[i].NazwaUżytkownika, wczytane[i].NazwaUżytkownika);
                Assert.Equal(wpisy[i].Treść, wczytane[i].Treść);
                Assert.Equal(wpisy[i].Data, wczytane[i].Data);
                Assert.Equal(wpisy[i].AdresIP, wczytane[i].AdresIP);
            }

            // Visitors posting at once: every entry is kept and every save succeeds.
            Parallel.For(0, 100, i => wpisy.Dodaj(new Wpis("Gość", i.ToString(), DateTime.Now, "::1")));
            // 2 earlier entries plus 100 parallel adds gives 102, both in memory and after a fresh
            // load.
            Assert.Equal(102, wpisy.Liczba);
            Assert.Equal(102, new Wpisy().Liczba);
            Assert.DoesNotContain("zapisywania", File.ReadAllText("d:\\log.txt"));
        }

        [Fact]
        public void ZapisDoInnegoPlikuBezŚcieżkiIBezZapisuPoDodaniu()
        {
            Wpisy wpisy = new Wpisy();
            wpisy.Dodaj(new Wpis("Ala", "Pierwszy", DateTime.Now, "127.0.0.1"));

            Assert.True(wpisy.ZapiszDoPlikuXml("inny.xml"));
            Assert.Equal(1, new Wpisy("inny.xml").Liczba);
            // A blank file name gives false rather than an exception.
            Assert.False(wpisy.ZapiszDoPlikuXml(" "));

            wpisy.ZapiszDoPlikuPoKażdymDodaniuWpisu = false;
            wpisy.Dodaj(new Wpis("Ola", "Drugi", DateTime.Now, "127.0.0.1"));
            // With saving after each add turned off, the default file still holds only the first
            // entry.
            Assert.Equal(1, new Wpisy().Liczba);
        }

        [Fact]
        public void BrakującyLubUszkodzonyPlikXmlDajePustąListęIWpisWLogu()
        {
            Assert.Equal(0, new Wpisy().Liczba);
            // Well-formed XML whose Wpis lacks fields counts as a failed read, like the missing
            // file above.
            File.WriteAllText("d:\\wpisy.xml", "<Wpisy><Wpis><NazwaUżytkownika>Ala</NazwaUżytkownika></Wpis></Wpisy>");
            Assert.Equal(0, new Wpisy().Liczba);

            string[] log = File.ReadAllLines("d:\\log.txt");
            Assert.Equal(2, log.Length);
            foreach (string linia in log)
            {
                Assert.Contains(": Błąd podczas odczytu pliku XML: ", linia);
                // The timestamp ends at the first ": "; a time such as 12:05:30 has colons but no
                // colon followed by a space, so the prefix parses as a DateTime.
                Assert.InRange(DateTime.Parse(linia.Substring(0, linia.IndexOf(": "))), DateTime.Now.AddMinutes(-1), DateTime.Now);
            }
        }

        [Fact]
        public void PlikTekstowyZapisZKopiąDopisanieIOdczyt()
        {
            Assert.Null(PlikTekstowy.WczytajZPliku());

            Assert.True(PlikTekstowy.ZapiszDoPliku(new List<string> { "a", "b" }));
            // No backup is made when there was no earlier file.
            Assert.False(File.Exists("d:\\wpisy.txt.bak"));
            Assert.True(PlikTekstowy.ZapiszDoPliku(new List<string> { "c" }));
            Assert.Equal(new[] { "a", "b" }, File.ReadAllLines("d:\\wpisy.txt.bak"));
            Assert.True(PlikTekstowy.DopiszDoPliku("d"));

            Assert.Equal(new List<string> { "c", "d" }, PlikTekstowy.WczytajZPliku());
            // DopiszDoPliku also backs up first, so the backup now holds the contents from before
            // the append.
            Assert.Equal(new[] { "c" }, File.ReadAllLines("d:\\wpisy.txt.bak"));
        }
    }
}

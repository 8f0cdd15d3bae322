/*
 * Tests the guestbook page end to end through a running server. Strona is a class fixture: it
 * seeds a temporary data folder with two entries, starts the site with serve.sh pointed at that
 * folder through DANE, and stops it on Dispose. Otwórz sends raw HTTP over TCP, and the static
 * helpers use regular expressions to cut the entry list, a form field or the name cookie out of a
 * response. One Strona serves every test in StronaTesty, so entries added by one test stay visible
 * to the others.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MojaPierwszaAplikacjaAspNet.Models;
using Xunit;

namespace MojaPierwszaAplikacjaAspNet.Tests
{
    /// <summary>
    /// The site as serve.sh serves it, in a data folder of its own with two saved entries.
    /// </summary>
    public sealed class Strona : IDisposable
    {
        /// <summary>
        /// This is a fixed temp folder, emptied at each fixture start so entries left from an
        /// earlier run don't reappear.
        /// </summary>
        private static readonly string dane = Path.Combine(Path.GetTempPath(), "ksiega-gosci-testy");

        public Strona()
        {
            if (Directory.Exists(dane)) Directory.Delete(dane, true);
            Directory.CreateDirectory(dane);
            // The entries are seeded through Wpisy itself, so the server reads the XML format that
            // the model writes.
            Wpisy zapisane = new Wpisy(Path.Combine(dane, "d:\\wpisy.xml"));
            zapisane.Dodaj(new Wpis("Ala", "Pierwszy", new DateTime(2026, 1, 1), "10.0.0.1"));
            zapisane.Dodaj(new Wpis("Ola", "Drugi", new DateTime(2026, 1, 2), "10.0.0.2"));
            ServeSh("");
        }

        public void Dispose()
        {
            ServeSh("stop");
        }

        private static void ServeSh(string argument)
        {
            // serve.sh is looked for four directories above the test output folder.
            string serveSh = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "serve.sh");
            ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + serveSh + "\" " + argument) { UseShellExecute = false };
            start.EnvironmentVariables["DANE"] = dane;
            using (Process proces = Process.Start(start))
            {
                proces.WaitForExit();
                // A non-zero exit fails the fixture, and with it every test in the class.
                Assert.Equal(0, proces.ExitCode);
            }
        }

        /// <summary>
        /// Opens the page, then posts the form with the given name and text unless treść is null.
        /// Returns the whole response. The cookie's name is not ASCII, so the request is written
        /// by hand in UTF-8, as browsers send it.
        /// </summary>
        public string Otwórz(string ciasteczko, string nazwa = null, string treść = null)
        {
            string odpowiedź = Wyślij(null, ciasteczko);
            if (treść == null) return odpowiedź;

            // Every hidden input on the page is sent back as name=value&, so the post carries what
            // the rendered form would.
            string pola = string.Concat(Regex.Matches(odpowiedź, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(m.Groups[2].Value) + "&"));
            return Wyślij(pola + "TextBox1=" + Uri.EscapeDataString(nazwa) + "&TextBox2=" + Uri.EscapeDataString(treść) + "&Button1=Dodaj", ciasteczko);
        }

        private static string Wyślij(string formularz, string ciasteczko)
        {
            // HTTP/1.0 without keep-alive lets the server close the connection after one response,
            // which is what lets ReadToEnd return. Content-Length counts chars, which matches
            // bytes while the field names are ASCII, because every value went through
            // Uri.EscapeDataString.
            string żądanie = (formularz == null ? "GET" : "POST") + " /Properties/Default.aspx HTTP/1.0\r\nHost: 127.0.0.1\r\n"
                + (ciasteczko == null ? "" : "Cookie: " + Global.nazwaZmiennej_NazwaUżytkownika + "=" + ciasteczko + "\r\n")
                + (formularz == null ? "" : "Content-Type: application/x-www-form-urlencoded\r\nContent-Length: " + formularz.Length + "\r\n")
                + "\r\n" + formularz;
            using (TcpClient połączenie = new TcpClient("127.0.0.1", 8080))
            {
                byte[] bajty = Encoding.UTF8.GetBytes(żądanie);
                połączenie.GetStream().Write(bajty, 0, bajty.Length);
                string odpowiedź = new StreamReader(połączenie.GetStream(), Encoding.UTF8).ReadToEnd();
                Assert.StartsWith("HTTP/1.1 200 OK", odpowiedź);
                return odpowiedź;
            }
        }

        public static string Wpisy(string odpowiedź)
        {
            // The lazy match with Singleline takes everything inside the Label1 span, across line
            // breaks, up to its first closing tag.
            return Regex.Match(odpowiedź, "<span id=\"Label1\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value;
        }

        public static string Pole(string odpowiedź, string pole)
        {
            // Returns the whole tag with that name plus any text after it up to the next '<', so a
            // textarea's content is included.
            return Regex.Match(odpowiedź, "<[^<]*name=\"" + pole + "\"[^>]*>[^<]*").Value;
        }

        public static string Ciasteczko(string odpowiedź)
        {
            // Captures the rest of the header line, which is the raw cookie value followed by
            // attributes such as expires.
            return Regex.Match(odpowiedź, "Set-Cookie: " + Global.nazwaZmiennej_NazwaUżytkownika + "=(.*)").Groups[1].Value;
        }
    }

    public class StronaTesty : IClassFixture<Strona>
    {
        private readonly Strona strona;

        public StronaTesty(Strona strona)
        {
            this.strona = strona;
        }

        [Fact]
        public void ZapisaneWpisyNajnowszeNaGórzeWKoloruWedługIndeksu()
        {
            string wpisy = Strona.Wpisy(strona.Otwórz(null));

            // Both sides format dates with DateTime's default ToString. The newer entry, index 1,
            // must come first and be navy, while index 0 is blue.
            int drugi = wpisy.IndexOf("<font color=navy><b> Dodano dnia " + new DateTime(2026, 1, 2) + "</b></font><br>Drugi<br><br><i>Ola</i> (10.0.0.2)");
            int pierwszy = wpisy.IndexOf("<font color=blue><b> Dodano dnia " + new DateTime(2026, 1, 1) + "</b></font><br>Pierwszy<br><br><i>Ala</i> (10.0.0.1)");
            Assert.True(drugi >= 0 && pierwszy > drugi, wpisy);
        }

        [Fact]
        public void DodanyWpisNaGórzeZakodowanyPoleTreściPusteNazwaWCiasteczku()
        {
            string odpowiedź = strona.Otwórz(null, "Ela & \"Ula\"", "Treść & <3");

            // The ^ ties the new entry to the top of the list; &, < and quotes must arrive
            // HTML-encoded.
            Assert.Matches("^<font color=\\w+><b> Dodano dnia [^<]+</b></font><br>Treść &amp; &lt;3<br><br><i>Ela &amp; &quot;Ula&quot;</i> \\(", Strona.Wpisy(odpowiedź));
            Assert.Matches(">\\s*$", Strona.Pole(odpowiedź, "TextBox2"));
            string ciasteczko = Strona.Ciasteczko(odpowiedź);
            // The cookie keeps the name unencoded, quotes and ampersand included.
            Assert.StartsWith("Ela & \"Ula\";", ciasteczko);
            DateTime wygasa = DateTime.Parse(Regex.Match(ciasteczko, "expires=([^;]+)").Groups[1].Value);
            // Expiry is a week ahead, with five minutes' slack either way.
            Assert.InRange(wygasa, DateTime.Now.AddDays(7).AddMinutes(-5), DateTime.Now.AddDays(7).AddMinutes(5));
        }

        [Fact]
        public void PustaTreśćNicNieDodaje()
        {
            string przed = Strona.Wpisy(strona.Otwórz(null));

            // treść is "" rather than null, so the form is posted, yet the list stays unchanged.
            Assert.Equal(przed, Strona.Wpisy(strona.Otwórz(null, "Ala", "")));
        }

        [Fact]
        public void CiasteczkoWypełniaNazwę()
        {
            Assert.Contains("value=\"Ola\"", Strona.Pole(strona.Otwórz("Ola"), "TextBox1"));
        }

        [Fact]
        public void NazwaWpisanaMimoCiasteczkaZostaje()
        {
            string odpowiedź = strona.Otwórz("Ala", "Ola", "Wpis Oli");

            Assert.Matches("^<font color=\\w+><b> Dodano dnia [^<]+</b></font><br>Wpis Oli<br><br><i>Ola</i>", Strona.Wpisy(odpowiedź));
            // The typed name wins over the cookie and replaces it.
            Assert.StartsWith("Ola;", Strona.Ciasteczko(odpowiedź));
        }
    }
}

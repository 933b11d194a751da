// Stand-in for Aspose.Email's calendar appointment (paid licence, not used here). It reads the
// first VEVENT of ICS text: SUMMARY, LOCATION, DESCRIPTION, DTSTART and DTEND.
namespace Aspose.Email.Calendar
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One calendar event read from ICS text.
    /// </summary>
    public class Appointment
    {
        public string Summary { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Unfolds the lines and reads the first VEVENT, leaving out the components nested in it.
        /// Throws FormatException when there is no VEVENT.
        /// </summary>
        public static Appointment Load(Stream stream)
        {
            string text = Regex.Replace(new StreamReader(stream).ReadToEnd(), @"\r?\n[ \t]", "");
            Match vevent = Regex.Match(text, @"^BEGIN:VEVENT\r?$(.*?)^END:VEVENT", RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (!vevent.Success)
            {
                throw new FormatException("The calendar data holds no VEVENT.");
            }

            string properties = Regex.Replace(vevent.Groups[1].Value, @"^BEGIN:(\w+).*?^END:\1", "", RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Appointment appointment = new Appointment();
            foreach (Match property in Regex.Matches(properties, @"^([\w-]+)[^:\r\n]*:([^\r\n]*)", RegexOptions.Multiline))
            {
                string value = property.Groups[2].Value;
                switch (property.Groups[1].Value.ToUpperInvariant())
                {
                    case "SUMMARY":
                        appointment.Summary = Unescape(value);
                        break;
                    case "LOCATION":
                        appointment.Location = Unescape(value);
                        break;
                    case "DESCRIPTION":
                        appointment.Description = Unescape(value);
                        break;
                    case "DTSTART":
                        appointment.StartDate = ParseDate(value);
                        break;
                    case "DTEND":
                        appointment.EndDate = ParseDate(value);
                        break;
                }
            }
            return appointment;
        }

        /// <summary>
        /// Returns a view that carries this appointment as a meeting request.
        /// </summary>
        public AlternateView RequestApointment()
        {
            return new AlternateView(this);
        }

        /// <summary>
        /// Reads a DATE or DATE-TIME value; a UTC one ("Z") is given back in local time.
        /// </summary>
        private static DateTime ParseDate(string value)
        {
            return DateTime.ParseExact(value, new[] { "yyyyMMdd'T'HHmmssK", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// Undoes the TEXT value escapes: \n, \, \; and \\.
        /// </summary>
        private static string Unescape(string value)
        {
            return Regex.Replace(value, @"\\([\\;,nN])", m => m.Groups[1].Value.ToLowerInvariant() == "n" ? "\n" : m.Groups[1].Value);
        }
    }
}

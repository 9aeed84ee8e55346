// Stands in for the License class of the outside SerialNET serial library (not to be had).
// This replacement has no licensing of its own: it only holds the key the caller gives it.
namespace SerialNET
{
    public class License
    {
        private string licenseKey;

        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
    }
}

/*
 * Polls the P2P quake history API for recent earthquake reports and shows the first report that
 * has an earthquake as a Japanese text block, alongside a live clock and clipboard copying. The
 * Earthquake timer drives Earthquake_Tick, which fetches the feed through one shared HttpClient,
 * turns its codes into readable text and writes TextInfo. Writing TextInfo raises
 * TextInfo_TextChanged, which copies the whole text to the clipboard when the auto-copy box is
 * ticked. timer1 refreshes the clock label every second, and both timers start in the constructor.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace QuakeText
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The P2PQUAKE_API_URL environment variable replaces only the base address, so the path
        /// and query (codes 551 and 552, at most 5 entries) are always appended to it.
        /// </summary>
        private readonly string P2PquakeApiUrl = (Environment.GetEnvironmentVariable("P2PQUAKE_API_URL") ?? "https://api.p2pquake.net") + "/v2/history?codes=551&codes=552&limit=5";

        /// <summary>
        /// One client is created per form and reused on every tick.
        /// </summary>
        private HttpClient client = new HttpClient();

        public MainForm()
        {
            InitializeComponent();
            // With its 10000 ms interval, the first fetch happens about ten seconds after the form
            // is created, and TextInfo stays empty until then.
            Earthquake.Start();
            timer1.Start();
        }

        private void MainForm_Load(object sender, EventArgs e) 
        {
            Loading.Enabled = true;
            Loading.Enabled = false;
        }

        /// <summary>
        /// Raised by the Earthquake timer on the UI thread. After each await, execution resumes
        /// there, so the controls can be updated directly. Any exception, including a feed with no
        /// earthquake report, ends up in the catch and shows a dialog; the timer is stopped while
        /// it is open, so a persistent failure shows one dialog at a time.
        /// </summary>
        private async void Earthquake_Tick(object sender, EventArgs e)
        {
            // Loading stays enabled while the request runs; only the success path disables it
            // again, so after a failure it remains enabled.
            Loading.Enabled = true;

            try
            {
                // Use HttpClient instance for making HTTP requests
                HttpResponseMessage response = await client.GetAsync(P2PquakeApiUrl);
                string responseBody = await response.Content.ReadAsStringAsync();
                
                // Parse the JSON
                JArray json = JArray.Parse(responseBody);
                // Tsunami reports (code 552) carry no earthquake; the newest earthquake report is read.
                json = new JArray(json.Where(report => report["earthquake"] is JObject));

                string hypocenter = json[0]["earthquake"]["hypocenter"]["name"].ToString();
                string depth = json[0]["earthquake"]["hypocenter"]["depth"].ToString();
                string magnitude = json[0]["earthquake"]["hypocenter"]["magnitude"].ToString();
                string time = json[0]["earthquake"]["time"].ToString();
                string maxScale = json[0]["earthquake"]["maxScale"].ToString();

                // Any value not matched by the switch below leaves tsunamiWarning empty, so the
                // final sentence of the text is blank.
                string domesticTsunami = json[0]["earthquake"]["domesticTsunami"].ToString();
                string tsunamiWarning = "";

                switch (domesticTsunami)
                {
                    case "None":
                        tsunamiWarning = "この地震による津波の心配はありません";
                        break;
                    case "Unknown":
                        tsunamiWarning = "不明";
                        break;
                    case "Checking":
                        tsunamiWarning = "現在気象庁が調査中です";
                        break;
                    case "NonEffective":
                        tsunamiWarning = "この地震で、若干の海面変動・津波予報が発表されています。";
                        break;
                    case "Watch":
                        tsunamiWarning = "この地震で、津波注意報が発表されています。今すぐ避難をしてください。";
                        break;
                    case "Warning":
                        tsunamiWarning = "この地震で、津波警報・大津波警報が発表されています！今すぐ高台に逃げてください！";
                        break;
                }

                // DateTime.Parse uses the current culture, and a value it cannot parse is handled
                // by the catch below.
                DateTime timeV = DateTime.Parse(time);
                // A whole-number magnitude such as "6" becomes "6.0", while a value like "6.5" is
                // left as it is.
                if (magnitude.Length == 1)
                {
                    magnitude = magnitude + ".0";
                }

                string scale = "";

                // The feed gives intensity as a numeric code, which the switch maps to the
                // Japanese scale, so "45" becomes "5弱" and "60" becomes "6強". A code not listed
                // here leaves scale empty.
                switch (maxScale)
                {
                    case "10":
                        scale = "1";
                        break;
                    case "20":
                        scale = "2";
                        break;
                    case "30":
                        scale = "3";
                        break;
                    case "40":
                        scale = "4";
                        break;
                    case "45":
                        scale = "5弱";
                        break;
                    case "50":
                        scale = "5強";
                        break;
                    case "55":
                        scale = "6弱";
                        break;
                    case "60":
                        scale = "6強";
                        break;
                    case "70":
                        scale = "7";
                        break;
                }


                // CRLF is used because a multiline TextBox only starts a new line on "\r\n".
                TextInfo.Text =
                    $"地震についての情報です。\r\n{timeV.Month:D2}月{timeV.Day:D2}日{timeV.Hour:D2}時{timeV.Minute:D2}分頃●●地方で最大震度{scale}を観測する地震がありました。\r\n震源地は{hypocenter}で震源の深さは{depth}Km、地震の規模を示すマグニチ\r\nュードは{magnitude}とされています。\r\n{tsunamiWarning}";

                Loading.Enabled = true;
                Loading.Enabled = false;
            }
            catch (Exception ex)
            {
                Earthquake.Stop();
                MessageBox.Show($"Error fetching data: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Earthquake.Start();
            }
        }

        private void BtnCopy_Click(object sender, EventArgs e)
        {

        }

        private void BtnCopy_Click_1(object sender, EventArgs e)
        {
            TextInfo.SelectAll();
            TextInfo.Copy();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void TextInfo_TextChanged(object sender, EventArgs e)
        {
           // This runs on any text change, including edits typed by the user, whose selection is kept.
           if (checkBox1.Checked)
            {
                // The caret and selection are saved before SelectAll and restored afterwards, so
                // auto-copy does not move them.
                int start = TextInfo.SelectionStart, length = TextInfo.SelectionLength;
                TextInfo.SelectAll();
                TextInfo.Copy();
                TextInfo.Select(start, length);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Reads the local clock on every one-second tick rather than counting ticks, so the
            // label keeps no state of its own.
            clockL.Text = $"{DateTime.Now:HH:mm:ss}";
        }
    }
}

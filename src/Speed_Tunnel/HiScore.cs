using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Speed_Tunnel
{
    /// <summary>
    /// The online score table, asked for a page at a time. The score server's address is the
    /// setting SPEED_TUNNEL_SCORE_SERVER (an environment variable); the answer's text lines are
    /// the table rows. With no address, or when the request fails, the result stays null and the
    /// table shows its own error line.
    /// </summary>
    static class HiScore
    {
        public static string[] stringResultGlobal;
        public static int resultGlobal_position;
        public static string stringResultGlobal_insert;

        private static int page = 0;
        private static readonly HttpClient http = new HttpClient();

        public static void resetLimit()
        {
            page = 0;
        }

        public static void incLimit()
        {
            page++;
        }

        public static void decLimit()
        {
            if (page > 0)
            {
                page--;
            }
        }

        public static int getPage()
        {
            return page;
        }

        /// <summary>
        /// Asks for the current page on a background task. On first opening (firstOpen) the old
        /// result is dropped at once; on a page change it stays shown until the answer comes.
        /// </summary>
        public static void getHiscore(bool firstOpen)
        {
            if (firstOpen)
            {
                stringResultGlobal = null;
            }
            string address = Environment.GetEnvironmentVariable("SPEED_TUNNEL_SCORE_SERVER");
            if (string.IsNullOrEmpty(address))
            {
                stringResultGlobal = null;
                return;
            }
            string url = address + "?page=" + page;
            Task.Run(async () =>
            {
                try
                {
                    string text = await http.GetStringAsync(url);
                    stringResultGlobal = text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                catch (Exception)
                {
                    stringResultGlobal = null;
                }
            });
        }

        /// <summary>
        /// Drops the shown result when the table is left.
        /// </summary>
        public static void back()
        {
            stringResultGlobal = null;
        }
    }
}

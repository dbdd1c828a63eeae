namespace PrineRo.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Threading;

    using Calvanix.Common.Helpers;

    public static class HttpFileHelper
    {
        public static int GetFileLenghtFromUrlLocation(string location, TimeSpan timeout)
        {
            // This is the length of the decoded text in characters, which can differ from the byte
            // count.
            string content = GetFileStringFromUrlLocation(location, timeout);
            return !string.IsNullOrEmpty(content) ? content.Length : 0;
        }

        public static List<byte> GetFileBytesFromUrlLocation(string location, TimeSpan timeout, uint lenght = 0)
        {
            var result = new List<byte>();

            if (!string.IsNullOrEmpty(location))
            {
                using (Stream stream = GetFileStreamFromUrlLocation(location, timeout))
                {
                    if (stream != null)
                    {
                        // A lenght of 0 means read to the end of the stream. For example, lenght 3
                        // stops after 3 bytes.
                        uint limit = lenght;
                        while (stream.CanRead)
                        {
                            int readByte = stream.ReadByte();
                            if (readByte < 0)
                            {
                                break;
                            }

                            result.Add((byte)readByte);
                            // When lenght started at 0 this wraps around, but with limit 0 the
                            // break below never fires, so reading continues to the end.
                            lenght--;
                            if (limit > 0 && lenght == 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        public static string GetFileStringFromUrlLocation(string location, TimeSpan timeout)
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(location))
            {
                using (Stream stream = GetFileStreamFromUrlLocation(location, timeout))
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            result = reader.ReadToEnd();
                        }
                    }
                }
            }

            return result;
        }

        public static Stream GetFileStreamFromUrlLocation(string location, TimeSpan timeout)
        {
            //timeout for this call, 5 sec standard
            if (timeout.Ticks == 0)
            {
                // Only an exactly zero timeout is replaced. Negative values pass through
                // unchanged.
                timeout = TimeSpan.FromSeconds(5);
            }

            if (!string.IsNullOrEmpty(location))
            {
                var request = (HttpWebRequest)WebRequest.Create(location);
                request.Timeout = (int)timeout.TotalMilliseconds;
                // GetResponse throws WebException on error status codes, so those never return a
                // stream. The caller owns the returned stream and must dispose it.
                return ((HttpWebResponse)request.GetResponse()).GetResponseStream();
            }

            return null;
        }
    }
}

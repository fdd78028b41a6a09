/*
 * Parses NMEA 0183 sentences one at a time. ParseSentence verifies the XOR checksum, splits off
 * the tag and passes the remaining fields to ProcessCommand, which dispatches GGA, GSA, GSV, RMC
 * and GST to handlers that overwrite private records in place. The records are state shared
 * between handlers: GSV marks satellites as used from the last GSA, and GGA picks its error
 * estimate by whether any GST has parsed. These cross-references reflect only sentences parsed
 * earlier, and only GGA raises an event.
 */
using System;
using System.Linq;

namespace GPS
{
    public class Location
    {
        public double Latitude;
        public double Longitude;
        public double Altitude;
    }
    public class NMEAparser
    {
        public enum ERROR_MODE
        {
            DOP,
            ACTUAL
        }
        /// <summary>
        /// Latitude and longitude arrive signed, with South and West negative. pErrorMode tells how
        /// pError was obtained: ACTUAL for the larger GST ellipse semi-axis, DOP for twice HDOP.
        /// </summary>
        public delegate void GPGGAreceivedEvent(Double pLatitude, double pLongitude, double pElevation, int pHours, int pMinutes, int Seconds, ERROR_MODE pErrorMode, double pDOP, double pError, int pQuality);
        public event GPGGAreceivedEvent GPGGAreceived;

        /// <summary>
        /// Expects the whole sentence from '$' through '*' and two hex digits. Returns false on a
        /// checksum mismatch or on any exception, including a sentence with no '*', where the index
        /// runs past the end. A true result means only that the checksum matched, since unknown
        /// tags and exceptions swallowed inside handlers still return true.
        /// </summary>
        public bool ParseSentence(string pSentence)
        {
            int i, j;
            byte checksum = 0;
            byte received = 0;
            string sHex;
            string sCmd;

            try
            {
                // Calculate checksum of current sentence
                i = 1;
                // The XOR starts after the leading '$' at index 1 and covers every character
                // before '*'.
                checksum = (byte)pSentence[i];
                i++;
                while (pSentence[i] != '*')
                {
                    checksum ^= (byte)pSentence[i];
                    i++;
                }
                // The sentence digits are compared with uppercase hex, so lowercase checksum
                // digits are rejected.
                sHex = checksum.ToString("X2");

                // Check sentence checksum bytes
                i++;
                if (sHex[0] != pSentence[i]) return false;
                i++;
                if (sHex[1] != pSentence[i]) return false;

                // Get command string
                j = pSentence.IndexOf(',');
                // The tag keeps its '$', which is what ProcessCommand matches. The data passed on
                // still ends in '*hh', so handlers that read the last field split it off.
                sCmd = pSentence.Substring(0, j);
                j++;
                // Trim command string from sentence
                pSentence = pSentence.Substring(j);

                // Take appropriate action depending on the sentence
                ProcessCommand(sCmd, pSentence);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fields are 0 time hhmmss, 1 status, 2 and 3 latitude, 4 and 5 longitude, 6 speed and 8
        /// date ddmmyy. With no try block here, a malformed RMC throws to ParseSentence. Fields
        /// assigned before the failure keep their new values, and Count is not incremented.
        /// </summary>
        public void ProcessGPRMC(string data)
        {
            String[] words = data.Split(new char[] { ',' });

            GPRMC.Hour = Convert.ToInt32(words[0].Substring(0, 2));
            GPRMC.Minute = Convert.ToInt32(words[0].Substring(2, 2));
            GPRMC.Second = Convert.ToInt32(words[0].Substring(4, 2));

            GPRMC.Day = Convert.ToInt32(words[8].Substring(0, 2));
            GPRMC.Month = Convert.ToInt32(words[8].Substring(2, 2));
            // The year is stored as its two digits as sent, so ddmmyy 230394 gives Year 94.
            GPRMC.Year = Convert.ToInt32(words[8].Substring(4, 2));

            GPRMC.DataValid = Convert.ToChar(words[1]);

            // Converts ddmm.mmmm to decimal degrees: "4807.038" gives 48 + 7.038/60 = 48.1173.
            // Longitude works the same way with three degree digits, so "01131.000" gives 11.5167.
            GPRMC.Latitude = Convert.ToDouble(words[2].Substring(0, 2)) + (Convert.ToDouble(words[2].Substring(2)) / 60d);
            if (words[3] == "S") GPRMC.LatitudeHemisphere = Cardinal.South;
            else GPRMC.LatitudeHemisphere = Cardinal.North;
            GPRMC.Longitude = Convert.ToDouble(words[4].Substring(0, 3)) + (Convert.ToDouble(words[4].Substring(3)) / 60d);
            // Any field other than "E", including an empty one, becomes West, and any latitude
            // letter other than "S" becomes North.
            if (words[5] == "E") GPRMC.LongitudeHemisphere = Cardinal.East;
            else GPRMC.LongitudeHemisphere = Cardinal.West;

            GPRMC.GroundSpeed = Convert.ToDouble(words[6]);

            GPRMC.Count++;
        }

        /// <summary>
        /// Fields are 0 total messages, 1 message number and 2 satellites in view, then groups of
        /// four: Id, elevation, azimuth and SNR.
        /// </summary>
        public void ProcessGPGSV(string data)
        {
            String[] words = data.Split(new char[] { ',' });
            UInt32 TotalMessages = Convert.ToUInt32(words[0]);
            // A total outside 1 to 8, or a message number outside 0 to 9, drops the sentence
            // before any satellite is read.
            if (TotalMessages > 8 || TotalMessages <= 0)
                return;
            GPGSV.TotalNumberOfMessages = TotalMessages;

            int MessageNumber = Convert.ToInt32(words[1]);
            if (MessageNumber > 9 || MessageNumber < 0)
                return;

            GPGSV.SatellitesInView = Convert.ToInt32(words[2]);

            // Exactly four groups are read each time. A message with fewer groups, or an empty
            // elevation field, throws to ParseSentence after the earlier groups were already
            // added, and Count stays unchanged.
            for (int i = 0; i < 4; i++)
            {
                Satellite sat = new Satellite();
                sat.Id = Convert.ToInt32(words[3 + i * 4]);
                sat.Elevation = Convert.ToInt32(words[4 + i * 4]);
                sat.Azimuth = Convert.ToInt32(words[5 + i * 4]);
                int signal;
                // The SNR may be empty or carry the '*hh' checksum on the last group. TryParse
                // yields 0 when the field can't be parsed.
                Int32.TryParse(words[6 + i * 4].Split('*')[0], out signal);
                sat.SignalQuality = signal;
                // Used status comes from the last GSA parsed, so it lags when a GSA arrives after
                // this GSV.
                sat.Used = this.IsSatelliteUsed(sat.Id);
                GPGSV.Satellites.Add(sat);
            }
            GPGSV.Count++;
        }

        // Structures to reduce garbage
        private GPRMCData GPRMC = new GPRMCData();
        private GPGSVData GPGSV = new GPGSVData();
        private GPGSAData GPGSA = new GPGSAData();
        private GPGGAData GPGGA = new GPGGAData();
        private GPGSTData GPGST = new GPGSTData();

        private bool IsSatelliteUsed(int satelliteId)
        {
            if (GPGSA.SatsInSolution == null)
                return false;
            foreach (int id in GPGSA.SatsInSolution)
            {
                if (id == satelliteId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fields are 0 mode, 1 fix type, 2 to 13 satellite Ids, and 14 to 16 PDOP, HDOP and VDOP.
        /// Exceptions are swallowed, so a bad GSA can leave a new, partly filled Id array with the
        /// old DOP values, and Count is not incremented.
        /// </summary>
        public void ProcessGPGSA(string data)
        {
            try
            {
                String[] words = data.Split(new char[] { ',' });
                GPGSA.Mode = Convert.ToChar(words[0]);
                GPGSA.mFixMode = Convert.ToByte(words[1]);
                GPGSA.SatsInSolution = new int[12];
                for (int i = 2; i <= 13; i++)
                {
                    int tempResult = -1;
                    // Empty Id fields fail TryParse and leave their slot at 0.
                    if (Int32.TryParse(words[i], out tempResult))
                    {
                        if (tempResult != -1)
                            GPGSA.SatsInSolution[i - 2] = tempResult;
                    }
                }

                GPGSA.PDOP = Convert.ToDouble(words[14]);
                GPGSA.HDOP = Convert.ToDouble(words[15]);
                GPGSA.VDOP = Convert.ToDouble(words[16].Split('*')[0]);
                GPGSA.Count++;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fields are 0 time, 1 to 4 position, 5 fix quality, 6 satellites, 7 HDOP and 8 altitude.
        /// Count and the event advance only if every field parses. Any exception is swallowed and
        /// no event is raised.
        /// </summary>
        public void ProcessGPGGA(string data)
        {
            try
            {
                String[] words = data.Split(new char[] { ',' });
                GPGGA.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                GPGGA.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                GPGGA.Second = Convert.ToInt32(words[0].Substring(4, 2));

                double intermediate;
                double decimals;
                intermediate = Convert.ToDouble(words[1].Substring(0, 2));
                decimals = Convert.ToDouble(words[1].Substring(2));
                GPGGA.Latitude = intermediate + (decimals / 60d);

                if (words[2] == "S") GPGGA.LatitudeHemisphere = Cardinal.South;
                else GPGGA.LatitudeHemisphere = Cardinal.North;

                intermediate = Convert.ToDouble(words[3].Substring(0, 3));
                decimals = Convert.ToDouble(words[3].Substring(3));
                GPGGA.Longitude = intermediate + (decimals / 60d);

                if (words[4] == "E") GPGGA.LongitudeHemisphere = Cardinal.East;
                else GPGGA.LongitudeHemisphere = Cardinal.West;

                // The cast has no range check, so a value above 3 becomes an unnamed GPSQuality
                // and reaches the event as its raw number.
                GPGGA.GPSQuality = (GPSQuality)Convert.ToUInt32(words[5]);
                GPGGA.NumberOfSatellitesInUse = Convert.ToInt32(words[6]);
                GPGGA.HDOP = Convert.ToDouble(words[7]);
                GPGGA.Altitude = Convert.ToDouble(words[8]);

                GPGGA.Count++;

                // The stored fields stay positive, and only the event gets signed values:
                // "4807.038,S" gives latitude -48.1173.
                double latitude = GPGGA.Latitude;
                if (GPGGA.LatitudeHemisphere == Cardinal.South) latitude = -latitude;
                double longitude = GPGGA.Longitude;
                if (GPGGA.LongitudeHemisphere == Cardinal.West) longitude = -longitude;

                if (GPGGAreceived != null)
                {
                    // Once any GST has parsed, its latest semi-axes are used even if that GST is
                    // older than this fix; 1.2 and 0.8 give 1.2. Without one, the error is HDOP ×
                    // 2, so 0.9 gives 1.8.
                    if (GPGST.Count > 0)
                    {
                        GPGGAreceived(latitude, longitude, GPGGA.Altitude, GPGGA.Hour, GPGGA.Minute, GPGGA.Second, ERROR_MODE.ACTUAL, GPGGA.HDOP, Math.Max(GPGST.SemiMajorErrorMeters, GPGST.SemiMinorErrorMeters), (int)GPGGA.GPSQuality);
                    }
                    else
                    {
                        GPGGAreceived(latitude, longitude, GPGGA.Altitude, GPGGA.Hour, GPGGA.Minute, GPGGA.Second, ERROR_MODE.DOP, GPGGA.HDOP, GPGGA.HDOP * 2d, (int)GPGGA.GPSQuality);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fields are 0 time with fractional seconds, 1 RMS, 2 and 3 ellipse semi-axes, 4
        /// orientation, and 5 and 6 latitude and longitude error. Count advances only if all of
        /// them parse.
        /// </summary>
        public void ProcessGPGST(string data)
        {
            try
            {
                String[] words = data.Split(new char[] { ',' });
                GPGST.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                GPGST.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                GPGST.Second = Convert.ToDouble(words[0].Substring(4));

                GPGST.RMSerrorMeters = Convert.ToDouble(words[1]);
                GPGST.SemiMajorErrorMeters = Convert.ToDouble(words[2]);
                GPGST.SemiMinorErrorMeters = Convert.ToDouble(words[3]);
                GPGST.SemiMajorOrientation = Convert.ToDouble(words[4]);
                GPGST.LatitudeErrorMeters = Convert.ToDouble(words[5]);
                GPGST.LongitudeErrorMeters = Convert.ToDouble(words[6]);

                GPGST.Count++;
            }
            catch
            {
            }
        }

        public bool IsSatUsedInSolution(int SatelliteID)
        {
            return this.IsSatelliteUsed(SatelliteID);
        }

        /// <summary>
        /// Counts every sentence whose checksum passed, including tags with no handler.
        /// </summary>
        public int cCommandCount = 0;
        /// <summary>
        /// Tags are matched exactly, '$' included, so other talker prefixes fall through and are
        /// ignored.
        /// </summary>
        public void ProcessCommand(string sCmd, string data)
        {
            switch (sCmd)
            {
                case "$GPGGA": ProcessGPGGA(data); break;
                case "$GPGSA": ProcessGPGSA(data); break;
                case "$GPGSV": ProcessGPGSV(data); break;
                case "$GPRMC": ProcessGPRMC(data); break;
                case "$GPGST": ProcessGPGST(data); break;
            }
            cCommandCount++;
        }
    }
}

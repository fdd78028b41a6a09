/*
 * Holds the per-sentence NMEA records that NMEAparser overwrites in place, the enums their fields
 * use, and a table of satellites keyed by Id. Each record carries a Count that the parser
 * increments only after a sentence of that kind parses fully. A caller can use it to tell whether
 * any such sentence has arrived, and the parser checks GPGST.Count this way before using the GST
 * error ellipse.
 */
using System;
using System.Collections.Generic;

namespace GPS
{
    /// <summary>
    /// Hemisphere letters. The parser keeps stored latitude and longitude positive, and only
    /// negates South and West when it raises the GGA event.
    /// </summary>
    public enum Cardinal : uint
    {
        North = 0,
        South = 1,
        East = 2,
        West = 3
    }

    public enum GPSQuality : uint
    {
        FixNotAvailable = 0,
        GPS_SPSMode = 1,
        Differential_GPS_SPSMode_FixValid = 2,
        GPS_PPSMode_FixValid = 3
    }

    public enum NMEAState : int
    {
        NP_STATE_SOM = 0,
        NP_STATE_CMD = 1,
        NP_STATE_DATA = 2,
        NP_STATE_CHECKSUM_1 = 3,
        NP_STATE_CHECKSUM_2 = 4
    }

    public struct GPGGAData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public Double Latitude;
        public Cardinal LatitudeHemisphere;
        public Double Longitude;
        public Cardinal LongitudeHemisphere;
        public GPSQuality GPSQuality;
        public int NumberOfSatellitesInUse;
        public Double HDOP;
        public Double Altitude;
        public int Count;
    }

    /// <summary>
    /// A dictionary keyed by Satellite.Id whose Add overload merges an existing entry instead of
    /// throwing on a repeated key, so successive GSV sentences refresh one entry per satellite.
    /// </summary>
    public class Satellites : Dictionary<int, Satellite> 
    {
        public Satellites() : base() { }
        /// <summary>
        /// For a known Id the stored object is updated field by field, so references already held
        /// to it see the new values, and Thing keeps its old value. For a new Id the passed object
        /// itself is stored.
        /// </summary>
        public void Add(Satellite sat)
        {
            // Check to see if we have this satellite
            if (ContainsKey(sat.Id))
            {
                Satellite temp = this[sat.Id];

                temp.Azimuth = sat.Azimuth;
                temp.Elevation = sat.Elevation;
                temp.PRN = sat.PRN;
                temp.SignalQuality = sat.SignalQuality;
                temp.Used = sat.Used;
            }
            else
                base.Add(sat.Id, sat);
        }
    }

    public class Satellite
    {
        public int Id;
        public bool Used;
        public int PRN;
        public int SignalQuality;
        public int Azimuth;
        public int Elevation;
        public Object Thing;
    };

    /// <summary>
    /// This is a class, unlike the other records, so the Satellites table it owns is shared by
    /// every reference and persists across GSV sentences. Nothing here removes entries.
    /// </summary>
    public class GPGSVData
    {
        public UInt32 TotalNumberOfMessages;
        public int SatellitesInView;

        // Structures to reduce garbage
        public int Count;
        public Satellites Satellites = new Satellites();
    }

    public struct GPGSAData
    {
        public Char Mode;
        public Byte mFixMode;
        /// <summary>
        /// The GSA handler assigns a fresh 12-slot array on each sentence, and an empty Id field
        /// leaves its slot at 0.
        /// </summary>
        public int[] SatsInSolution;
        public Double PDOP;
        public Double HDOP;
        public Double VDOP;
        public int Count;
    }

    public struct GPGSTData
    {
        public int Hour;
        public int Minute;
        /// <summary>
        /// A Double because GST time keeps the fractional seconds after the first four digits,
        /// unlike the whole seconds of GGA and RMC.
        /// </summary>
        public Double Second;
        public Double RMSerrorMeters;
        public Double SemiMajorErrorMeters;
        public Double SemiMinorErrorMeters;
        public Double SemiMajorOrientation;
        public Double LatitudeErrorMeters;
        public Double LongitudeErrorMeters;
        public Double ElevationErrorMeters;
        public int Count;
    }

    public struct GPRMCData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public Char DataValid;
        public Double Latitude;
        public Cardinal LatitudeHemisphere;
        public Double Longitude;
        public Cardinal LongitudeHemisphere;
        public Double GroundSpeed;
        public Double Course;
        public int Day;
        public int Month;
        public int Year;
        public Double MagVar;
        public int Count;
    }

    public struct GPRMBData
    {
        public Byte DataStatus;
        public Double CrosstrackError;
        public Byte DirectionToSteer;
        public String OriginWaypoint;
        public String DestWaypoint;
        public Double DestLatitude;
        public Double DestLongitude;
        public Double RangeToDest;
        public Double BearingToDest;
        public Double DestClosingVelocity;
        public Byte ArrivalStatus;
        public int Count;
    }

    public struct GPZDAData
    {
        public Byte Hour;
        public Byte Minute;
        public Byte Second;
        public Byte Day;
        public Byte Month;
        public int Year;
        public Byte LocalZoneHour;
        public Byte LocalZoneMinute;
        public int Count;
    }
}

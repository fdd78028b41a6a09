using System;

namespace LanlaNex
{
    /// <summary>
    /// A place on the earth: latitude and longitude in degrees (WGS84) and elevation in meters
    /// above mean sea level.
    /// </summary>
    public class LandbaseCoordinate
    {
        private const double kEarthRadiusInMeters = 6371008.8;

        public double Latitude = 0;
        public double Longitude = 0;
        public double Elevation = 0;

        public void Copy(LandbaseCoordinate pOther)
        {
            Latitude = pOther.Latitude;
            Longitude = pOther.Longitude;
            Elevation = pOther.Elevation;
        }

        /// <summary>
        /// The three values go into pSerializer itself, beside the owner's own values.
        /// </summary>
        public void Serialize(PPLSerializer pSerializer)
        {
            pSerializer.Exchange("Latitude", ref Latitude);
            pSerializer.Exchange("Longitude", ref Longitude);
            pSerializer.Exchange("Elevation", ref Elevation);
        }

        /// <summary>
        /// The great-circle (haversine) distance along the ground; elevation is not counted.
        /// </summary>
        public double DistanceInMetersTo(LandbaseCoordinate pOther)
        {
            double lLat1 = ToRadians(Latitude), lLat2 = ToRadians(pOther.Latitude);
            double lSinDLat = Math.Sin((lLat2 - lLat1) / 2);
            double lSinDLon = Math.Sin(ToRadians(pOther.Longitude - Longitude) / 2);
            double a = lSinDLat * lSinDLat + Math.Cos(lLat1) * Math.Cos(lLat2) * lSinDLon * lSinDLon;
            return 2 * kEarthRadiusInMeters * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>
        /// The initial great-circle bearing towards pOther, clockwise from north, 0 to 360.
        /// </summary>
        public double BearingInDegreesTo(LandbaseCoordinate pOther)
        {
            double lLat1 = ToRadians(Latitude), lLat2 = ToRadians(pOther.Latitude);
            double lDLon = ToRadians(pOther.Longitude - Longitude);
            double y = Math.Sin(lDLon) * Math.Cos(lLat2);
            double x = Math.Cos(lLat1) * Math.Sin(lLat2) - Math.Sin(lLat1) * Math.Cos(lLat2) * Math.Cos(lDLon);
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
        }

        private static double ToRadians(double pDegrees)
        {
            return pDegrees * Math.PI / 180;
        }
    }
}

// Run-time stand-in of the location sensor (System.Device.Location, which Mono lacks) for plug-in 012.
// No sensor is here: TryStart finds none and returns false, and the watcher's position stays unknown.
using System;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        /// <summary>The unknown location: every coordinate is NaN.</summary>
        public static readonly GeoCoordinate Unknown = new GeoCoordinate();

        public double Latitude { get; } = double.NaN;
        public double Longitude { get; } = double.NaN;
        public double Altitude { get; } = double.NaN;

        public bool IsUnknown => double.IsNaN(Latitude) || double.IsNaN(Longitude);
    }

    public class GeoPosition<T>
    {
        internal GeoPosition(T location) { Location = location; }
        public T Location { get; }
    }

    public class GeoCoordinateWatcher
    {
        public GeoPosition<GeoCoordinate> Position { get; } = new GeoPosition<GeoCoordinate>(GeoCoordinate.Unknown);

        /// <summary>Looks for a location sensor for up to the timeout; none is here.</summary>
        public bool TryStart(bool suppressPermissionPrompt, TimeSpan timeout) => false;
    }
}

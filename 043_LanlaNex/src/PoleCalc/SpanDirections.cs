using System.Linq;

namespace PoleCalc
{
    /// <summary>
    /// Denotes the possible span directions of a set of pole attachments.  
    /// </summary>
    public enum SpanDirections
    {
        /// <summary>
        /// The attachment's span direction has not yet been set by the user.
        /// </summary>
        Unset,

        /// <summary>
        /// Denotes that the attachment's tensions are pulling back in the direction spanning towards the back of the pole (towards its ground line).
        /// </summary>
        BackSpan,

        /// <summary>
        /// Denotes that the attachment's tensions are pulling away in a direction that is spanning towards the front of the pole's direction (away from its ground line).
        /// </summary>
        FrontSpan
    }
}

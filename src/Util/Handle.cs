/*
 * Mutable wrapper for a native handle value that converts to and from ulong implicitly. Assigning
 * a ulong to a Handle variable creates a new object.
 */
namespace BraleLix.Util
{
    public class Handle
    {
        public Handle(ulong h)
        {
            Value = h;
        }

        public ulong Value { get; set; }

        public static implicit operator ulong(Handle h)
        {
            return h.Value;
        }

        public static implicit operator Handle(ulong h)
        {
            return new Handle(h);
        }
    }
}

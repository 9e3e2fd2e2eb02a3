using System;
using BraleLix.ZENLELIX;

namespace BraleLix.Util
{
    /// <summary>
    /// Byte-array string helpers, reached elsewhere through the Convert alias.
    /// </summary>
    public class Convert
    {
    }
}

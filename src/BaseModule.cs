using System;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;

namespace BraleLix
{
    /// <summary>
    /// Base for every wrapper that owns a native SDK handle; each subclass states its module level
    /// through Type.
    /// </summary>
    public abstract class BaseModule : IHelperFunctions
    {
        public BaseModule(ModuleType type)
        {
            Type = type;
        }

        public ModuleType Type { get; }

        /// <summary>
        /// Unifies error checking and throwing specific for each thrower.
        /// </summary>
        public void ThrowIfErr(ZenlelixErr csierr)
        {
            Exceptions.Helper.ThrowIfErr(csierr);
        }

        public abstract Util.Handle NativeHandle { get; }
    }
}

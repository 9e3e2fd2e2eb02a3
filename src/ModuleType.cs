namespace BraleLix
{
    /// <summary>
    /// A complete list of known module types currently used in ZENLELIX. Not all will be supported by CSharp.
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so inserting or reordering
        /// changes their numbers.
        /// </summary>
        System,
        Interface,
        Device,
        DataStream,
        Buffer,
        Event
    }
}

namespace DynamicTypeDescriptor
{
    /// <summary>
    /// Numeric values are fixed, so a stored setting keeps its meaning if members are reordered.
    /// </summary>
    public enum CustomSortOrder{
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// AscendingByName
        /// </summary>
        AscendingByName = 1,
        /// <summary>
        /// AscendingById
        /// </summary>
        AscendingById = 2,
        /// <summary>
        /// DescendingByName
        /// </summary>
        DescendingByName = 3,
        /// <summary>
        /// DescendingById
        /// </summary>
        DescendingById = 4
    }

}

namespace DiffMatchPatch
{
    /// <summary>
    /// The data structure representing a diff is a List of Diff objects, where each Diff
    /// holds a operation -- which represents the difference
    /// between two strings -- and has the operation type (INSERT, DELETE or EQUAL) and the
    /// associated text of that operation.
    /// <example>
    /// For example:
    /// List{@literal <Diff>} text1 and text2 = List{@literal <Diff>}(
    /// Diff(Operation.EQUAL,"Please hide your bodies in the"),
    /// Diff(Operation.INSERT," kitchen"),
    /// Diff(Operation.EQUAL," please.")
    /// </example>
    /// </summary>
    public enum Operation 
    {
        /// <summary>
        /// Delete <code>char[] text</code>
        /// </summary>
        DELETE, 
        /// <summary>
        /// Insert <code>char[] text</code>
        /// </summary>
        INSERT, 
        /// <summary>
        /// Equal <code>char[] text</code>
        /// </summary>
        EQUAL
    }
}

namespace lorlavan.src.Engine
{
    /// <summary>
    /// One named result value of a lesson run, e.g. the errors typed in a step.
    /// </summary>
    public class CResultItem
    {
        public string pName { get; private set; }
        public int pValue { get; private set; }

        public CResultItem(string name, int value)
        {
            pName = name;
            pValue = value;
        }

        /// <summary>
        /// The result of a lesson action, named by its data and the key presses of its template, e.g. "A[1]".
        /// </summary>
        public CResultItem(XmlComm.Action action, int result, int keyPress)
            : this(action.Data + "[" + keyPress + "]", result)
        {
        }
    }
}

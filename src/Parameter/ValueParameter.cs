/*
 * Compares Value with the constructed default by object.Equals: a parameter built with 0.5 and set
 * to 2.5 differs until it is set back to 0.5. Min and Max are not checked against Value.
 */
namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    /// <summary>
    /// A parameter whose default is the value it was constructed with.
    /// </summary>
    public abstract class ValueParameter<T> : Base
    {
        readonly T moDefault;

        protected ValueParameter(string sName, T oValue, string sInfo) : base(sName, sInfo)
        {
            moDefault = oValue;
            Value = oValue;
        }

        public T Min { get; set; }
        public T Value { get; set; }
        public T Max { get; set; }

        public override bool IsValueEqualDefault
        {
            get { return Equals(Value, moDefault); }
        }

        internal override void TakeValueOf(Base oParameter)
        {
            // Throws InvalidCastException for another T; callers match the class first.
            Value = ((ValueParameter<T>)oParameter).Value;
        }
    }
}

namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public abstract class Base
    {
        protected Base(string sName, string sInfo)
        {
            Name = sName;
            Info = sInfo;
        }

        public string Name { get; }
        public string Info { get; }
        public bool ReadOnly { get; set; }
        public bool Legacy { get; set; }
        public bool MakePersistent { get; set; }

        /// <summary>
        /// True while the value equals the one the parameter was constructed with.
        /// </summary>
        public abstract bool IsValueEqualDefault { get; }

        /// <summary>
        /// Takes the value of a parameter of the same class; the default stays.
        /// </summary>
        internal abstract void TakeValueOf(Base oParameter);
    }
}

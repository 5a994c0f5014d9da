// Stand-in for the control-variable project model library.
using System.Collections.Generic;

namespace Vector.Reusable.ModelFramework
{
    public class ModelCollection<T> : List<T> where T : new()
    {
        public T CreateAndAdd()
        {
            T oItem = new T();
            Add(oItem);
            return oItem;
        }
    }
}

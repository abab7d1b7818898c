namespace TORTALIX.General
{
    /// <summary>
    /// General object container
    /// Can be used in callbacks to expose a variable to the caller
    /// </summary>
    public class ObjectContainer<T>
    {
        #region Constructor
        public ObjectContainer(T Value)
        {
            _Value = Value;
        }
        #endregion
        #region "Class Variables"
        private T _Value;
        #endregion
        #region Properties
        public T Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
        #endregion
    }
}

namespace LuaInterface
{
    /// <summary>
    /// A Lua value held by a registry reference. Each fetch makes a new object; Equals tells
    /// whether two of them refer to the same Lua value.
    /// </summary>
    public abstract class LuaBase
    {
        public Lua _Interpreter;
        internal int _Reference;

        internal LuaBase(int reference, Lua interpreter)
        {
            _Reference = reference;
            _Interpreter = interpreter;
        }

        ~LuaBase()
        {
            // Finalizers run on another thread, so the reference is freed later by the interpreter.
            _Interpreter.mDeadReferences.Enqueue(_Reference);
        }

        /// <summary>
        /// Ordinary (not raw) get and set, so __index and __newindex apply.
        /// </summary>
        public object this[object key]
        {
            get { return _Interpreter.getObject(this, key); }
            set { _Interpreter.setObject(this, key, value); }
        }

        public object[] Call(params object[] args)
        {
            return _Interpreter.callFunction(this, args);
        }

        public override bool Equals(object o)
        {
            LuaBase other = o as LuaBase;
            return other != null && _Interpreter.rawEqual(this, other);
        }

        public override int GetHashCode()
        {
            return _Interpreter.toPointer(this, false).GetHashCode();
        }
    }
}

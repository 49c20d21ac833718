/*
 * Presents the emitters of a scripted particle object as a list for the property grid. The
 * constructor asks the object how many emitters it has. It wraps each emitter in a ParticleEmitter
 * subclass chosen by the emitter's class name and stores the wrappers. The IList members then read
 * and change only that local list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
    public class EmitterCollection : BaseCollection, IList
    {
        public EmitterCollection(dynamic luaObject)
        {
            mLuaObject = luaObject;
            _innerList = new ArrayList();
            mLuaObject.getEmitters();
            // The count is cast to int; with zero or a negative count the loop does not run and
            // the collection starts empty.
            int numEmitter = (int)mLuaObject.getNumEmitters();
            for (int i = 0; i < numEmitter; ++i)
            {
                var emitter = mLuaObject.getEmitter(i);
                object[] args = { emitter };
                // Creates the wrapper by its case-sensitive full type name from the
                // ParticleEmitter assembly, passing the scripted emitter as the single constructor
                // argument; if no type of that name exists there, CreateInstance returns null and
                // null is added.
                object classInstance = typeof(ParticleEmitter).Assembly.CreateInstance(ParticleEmitterType.getClassFullName(emitter.ClassName), false, System.Reflection.BindingFlags.Default, null, args, null, null);
                _innerList.Add(classInstance);
            }
        }
        /// <summary>
        /// Supplies the list that every IList member below reads and writes.
        /// </summary>
        protected override ArrayList List
        {
            get { return _innerList; }
        }

        /// <summary>
        /// Changes made through these members touch only the wrapper list; this class does not pass
        /// them on to the scripted object.
        /// </summary>
        public int Add(object value)
        {
            return this.List.Add(value);
        }

        public void Clear()
        {
            this.List.Clear();
        }

        public bool Contains(object value)
        {
            return this.List.Contains(value);
        }

        public int IndexOf(object value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            this.List.Insert(index, value);
        }

        public bool IsFixedSize
        {
            get
            {
                return List.IsFixedSize;
            }
        }

        public void Remove(object value)
        {
            List.Remove(value);
        }

        public void RemoveAt(int index)
        {
            List.RemoveAt(index); 
        }

        public object this[int index]
        {
            get
            {
                return this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        /// <summary>
        /// Explicit IList implementation that forwards to the IsReadOnly member inherited from
        /// BaseCollection.
        /// </summary>
        bool IList.IsReadOnly
        {
            get
            {
                return this.IsReadOnly;
            }
        }

        /// <summary>
        /// Public so the collection editor can build a fresh collection from the same scripted
        /// object.
        /// </summary>
        public  dynamic mLuaObject;
        private ArrayList _innerList;
    }
}

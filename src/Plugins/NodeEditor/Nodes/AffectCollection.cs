/*
 * Builds a list of C# affector wrappers that mirrors the affectors held by a scripted particle
 * system object, and exposes it as an IList so a property-grid collection editor can read and
 * change it. The constructor asks the scripted object for its affector count through dynamic
 * calls. For each index it creates a wrapper by reflection, using the type name that
 * ParticleAffectorType.getClassFullName maps from the affector's ClassName. After construction the
 * IList members only change the inner ArrayList, never the scripted object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;

namespace Editor.Plugins.NodeEditor.Nodes
{
    public class AffectCollection : System.Windows.Forms.BaseCollection, System.Collections.IList
    {
        /// <summary>
        /// Backing store returned by List; BaseCollection and every IList member below work on this
        /// one list.
        /// </summary>
        System.Collections.ArrayList _innerList;

        public object mLuaObject;

        public AffectCollection(object luaObject) : base()
        {
            mLuaObject = luaObject;
            _innerList = new System.Collections.ArrayList();

            dynamic particleSystem = mLuaObject;

            // Called before the count is read; its return value is not used.
            particleSystem.getAffectors();

            int count = (int)particleSystem.getNumAffectors();
            for (int i = 0; i < count; i++)
            {

                var affector = particleSystem.getAffector(i);

                // The wrapper is looked up in ParticleAffector's assembly by its mapped full name
                // and constructed with the scripted affector as its only argument. If no type has
                // that name, Assembly.CreateInstance returns null and null is added.
                var affectorObj = typeof(ParticleAffector).Assembly.CreateInstance(ParticleAffectorType.getClassFullName(affector.ClassName), false, BindingFlags.Default, null, new object[] { affector }, null, null);
                _innerList.Add(affectorObj);
            }
        }
        /// <summary>
        /// Overriding List points BaseCollection's Count and enumeration at _innerList.
        /// </summary>
        protected override System.Collections.ArrayList List
        {
            get
            {
                return _innerList;
            }
        }
        #region member IList
        public int Add(object value)
        {
            return List.Add(value);
        }
        public void Clear()
        {
            List.Clear();
        }
        public bool Contains(object value)
        {
            return List.Contains(value);
        }
        public int IndexOf(object value)
        {
            return List.IndexOf(value);
        }
        public void Insert(int index, object value)
        {
            List.Insert(index, value);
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
                return List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        /// <summary>
        /// Explicit IList.IsReadOnly forwards to BaseCollection.IsReadOnly.
        /// </summary>
        bool System.Collections.IList.IsReadOnly
        {
            get
            {
                return IsReadOnly;
            }
        }
        #endregion
    }

}

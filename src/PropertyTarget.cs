/*
 * Pairs a property id with a target object to identify one property, comparing pairs by id and by
 * the target's own EqualsObject method.
 */
using System;

namespace Editor {
    /// <summary>
    /// 用来唯一标识目标属性
    /// </summary>
    class PropertyTarget {
        public int propertyId;
        public dynamic target;

        public PropertyTarget() {
            propertyId = -1;
            target = null;
        }

        public PropertyTarget(int id, Object t) {
            propertyId = id;
            target = t;
        }

        override public bool Equals(object obj) {
            // A null target equals only a null argument, so two default-constructed instances
            // never compare equal.
            if (target == null) {
                return obj == null;
            }
            if (obj == null) {
                return false;
            }
            PropertyTarget other = obj as PropertyTarget;
            if (other == null) {
                return false;
            }
            // Because target is dynamic, EqualsObject is resolved at runtime.
            return propertyId == other.propertyId && target.EqualsObject(other.target);
        }
    }
}

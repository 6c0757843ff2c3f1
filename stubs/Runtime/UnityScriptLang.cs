// Stand-in for the UnityScript runtime library (UnityScript.Lang: Array, UnityRuntimeServices, UnityBuiltins, Extensions).
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    // The untyped, growable JavaScript-style array.
    [Serializable]
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(params object[] items) { if (items != null) InnerList.AddRange(items); }

        public object this[int index]
        {
            get { return InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public int length
        {
            get { return InnerList.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                if (value < InnerList.Count) InnerList.RemoveRange(value, InnerList.Count - value);
                while (InnerList.Count < value) InnerList.Add(null);
            }
        }

        public int Length { get { return length; } set { length = value; } }

        public void Add(object value) { InnerList.Add(value); }

        // Returns the new length.
        public int Push(object value) { InnerList.Add(value); return InnerList.Count; }

        public void Reverse() { InnerList.Reverse(); }

        public void Sort() { InnerList.Sort(DefaultOrder.Instance); }

        // Elements may be null (CollectionBase's IList path would reject them otherwise).
        protected override void OnValidate(object value) { }

        public static implicit operator Array(System.Array a)
        {
            if (a == null) return null;
            Array r = new Array();
            foreach (object o in a) r.InnerList.Add(o);
            return r;
        }

        sealed class DefaultOrder : IComparer
        {
            public static readonly DefaultOrder Instance = new DefaultOrder();
            public int Compare(object x, object y)
            {
                if (x != null && y != null && IsNumber(x) && IsNumber(y))
                    return Convert.ToDouble(x, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(y, CultureInfo.InvariantCulture));
                return Comparer.Default.Compare(x, y);
            }
            static bool IsNumber(object o)
            {
                TypeCode c = Type.GetTypeCode(o.GetType());
                return !(o is Enum) && c >= TypeCode.SByte && c <= TypeCode.Decimal;
            }
        }
    }

    public static class UnityRuntimeServices
    {
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            return RuntimeServices.Invoke(target, name, args);
        }

        // Lists are enumerated over a snapshot, so the loop body may add, remove or replace
        // elements of the list (the game steps its own index back after RemoveAt).
        public static IEnumerator GetEnumerator(object value)
        {
            if (value == null) return new object[0].GetEnumerator();
            if (value is IList list) return new ListEnumerator(list);
            if (value is IEnumerable e) return e.GetEnumerator();
            if (value is IEnumerator en) return en;
            throw new ArgumentException("Cannot enumerate " + value.GetType().FullName + ".");
        }

        // foreach write-back: stores the loop variable into the current element of a list.
        public static void Update(IEnumerator enumerator, object newValue)
        {
            ListEnumerator le = enumerator as ListEnumerator;
            if (le != null) le.Set(newValue);
        }

        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (ValueTypeChange c in changes)
                if (!c.Propagate()) break;
        }

        // One link of a chain target.member = value, innermost first. Propagate returns whether
        // the next (outer) link must also be written.
        public abstract class ValueTypeChange
        {
            public abstract bool Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            readonly object target;
            readonly string member;
            readonly object value;

            public MemberValueTypeChange(object target, string member, object value)
            {
                this.target = target;
                this.member = member;
                this.value = value;
            }

            // Only a changed struct (a boxed copy) needs writing back; a reference is already
            // shared, and writing it would hit read-only members like GameObject.transform.
            public override bool Propagate()
            {
                if (value == null || !value.GetType().IsValueType || target == null) return false;
                RuntimeServices.SetProperty(target, member, value);
                return target.GetType().IsValueType;
            }
        }

        sealed class ListEnumerator : IEnumerator
        {
            readonly IList list;
            readonly object[] items;
            int index = -1;

            public ListEnumerator(IList list)
            {
                this.list = list;
                items = new object[list.Count];
                list.CopyTo(items, 0);
            }

            public object Current { get { return items[index]; } }
            public bool MoveNext() { return ++index < items.Length; }
            public void Reset() { index = -1; }

            public void Set(object value)
            {
                if (index < 0 || index >= items.Length) return;
                object old = items[index];
                items[index] = value;
                if (Equals(old, value)) return;
                // Written through only while the element is still where the snapshot saw it.
                if (index < list.Count && Equals(list[index], old))
                {
                    if (list is System.Array arr) value = RuntimeServices.Coerce(value, arr.GetType().GetElementType());
                    list[index] = value;
                }
            }
        }
    }

    public static class UnityBuiltins
    {
        // The leading integer ("12abc" -> 12, " -3" -> -3); 0 when there is none.
        public static int parseInt(string value)
        {
            if (value == null) return 0;
            string s = value.Trim();
            int i = 0;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            int start = i;
            while (i < s.Length && s[i] >= '0' && s[i] <= '9') i++;
            if (i == start) return 0;
            long r;
            if (!long.TryParse(s.Substring(0, i), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r)) return 0;
            return r > int.MaxValue ? int.MaxValue : r < int.MinValue ? int.MinValue : (int)r;
        }

        public static int parseInt(int value) { return value; }

        // The leading decimal number ("1.5x" -> 1.5, "2e3" -> 2000); 0 when there is none.
        public static float parseFloat(string value)
        {
            if (value == null) return 0f;
            string s = value.Trim();
            int i = 0;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            int digits = 0;
            while (i < s.Length && s[i] >= '0' && s[i] <= '9') { i++; digits++; }
            if (i < s.Length && s[i] == '.')
            {
                i++;
                while (i < s.Length && s[i] >= '0' && s[i] <= '9') { i++; digits++; }
            }
            if (digits == 0) return 0f;
            if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
            {
                int j = i + 1;
                if (j < s.Length && (s[j] == '-' || s[j] == '+')) j++;
                int expStart = j;
                while (j < s.Length && s[j] >= '0' && s[j] <= '9') j++;
                if (j > expStart) i = j;
            }
            float r;
            return float.TryParse(s.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : 0f;
        }
    }

    public static class Extensions
    {
        public static int get_length(string s) { return s.Length; }
        public static int get_length(System.Array a) { return a.Length; }
    }
}

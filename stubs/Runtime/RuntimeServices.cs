// Stand-in for the Boo runtime's late binding (Boo.Lang.Runtime.RuntimeServices).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        static readonly ConcurrentDictionary<(Type, string, bool), MemberInfo> memberCache = new ConcurrentDictionary<(Type, string, bool), MemberInfo>();
        static readonly ConcurrentDictionary<(Type, string, bool), MethodInfo[]> methodCache = new ConcurrentDictionary<(Type, string, bool), MethodInfo[]>();

        // ---- members ----

        public static object GetProperty(object target, string name)
        {
            // This stub looks up only fields and properties by reflection and never hands an
            // IQuackFu target to QuackGet, unlike Boo, which does.
            if (target == null) throw new NullReferenceException("Cannot read '" + name + "' of null.");
            object instance;
            MemberInfo m = FindMember(target, name, out instance);
            if (m is FieldInfo f) return f.GetValue(instance);
            PropertyInfo p = (PropertyInfo)m;
            if (p.GetGetMethod() == null) throw new MissingMemberException(p.DeclaringType.FullName, name + " (no getter)");
            return p.GetValue(instance, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public static object SetProperty(object target, string name, object value)
        {
            // An IQuackFu target is not passed to QuackSet here, unlike Boo, which does so.
            if (target == null) throw new NullReferenceException("Cannot set '" + name + "' of null.");
            object instance;
            MemberInfo m = FindMember(target, name, out instance);
            // On a boxed struct the reflection setters write into the box itself.
            if (m is FieldInfo f) f.SetValue(instance, ConvertTo(value, f.FieldType));
            else
            {
                PropertyInfo p = (PropertyInfo)m;
                if (p.GetSetMethod() == null) throw new MissingMemberException(p.DeclaringType.FullName, name + " (no setter)");
                p.SetValue(instance, ConvertTo(value, p.PropertyType), BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return value;
        }

        static MemberInfo FindMember(object target, string name, out object instance)
        {
            Type t = target as Type;
            if (t != null)
            {
                MemberInfo sm = LookupMember(t, name, true);
                if (sm != null) { instance = null; return sm; }
            }
            instance = target;
            MemberInfo m = LookupMember(target.GetType(), name, false);
            if (m == null) throw new MissingMemberException(t != null ? t.FullName : target.GetType().FullName, name);
            return m;
        }

        static MemberInfo LookupMember(Type type, string name, bool isStatic)
        {
            return memberCache.GetOrAdd((type, name, isStatic), k =>
                PickMember(k.Item1, k.Item2, k.Item3 ? StaticFlags : InstanceFlags, StringComparison.Ordinal)
                ?? PickMember(k.Item1, k.Item2, k.Item3 ? StaticFlags : InstanceFlags, StringComparison.OrdinalIgnoreCase));
        }

        static MemberInfo PickMember(Type type, string name, BindingFlags flags, StringComparison cmp)
        {
            MemberInfo best = null;
            int bestDepth = -1;
            foreach (PropertyInfo p in type.GetProperties(flags))
                if (p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, cmp) && Depth(p.DeclaringType) > bestDepth) { best = p; bestDepth = Depth(p.DeclaringType); }
            foreach (FieldInfo f in type.GetFields(flags))
                if (string.Equals(f.Name, name, cmp) && Depth(f.DeclaringType) > bestDepth) { best = f; bestDepth = Depth(f.DeclaringType); }
            return best;
        }

        static int Depth(Type t)
        {
            int d = 0;
            for (; t != null; t = t.BaseType) d++;
            return d;
        }

        // ---- calls ----

        public static object Invoke(object target, string name, object[] args)
        {
            // Only reflected methods are tried here, and an IQuackFu target never reaches
            // QuackInvoke, unlike Boo, which calls it for such targets.
            if (target == null) throw new NullReferenceException("Cannot call '" + name + "' on null.");
            if (args == null) args = new object[0];
            Type t = target as Type;
            if (t != null)
            {
                object r;
                if (TryCall(Methods(t, name, true), null, args, out r)) return r;
            }
            object result;
            if (TryCall(Methods(target.GetType(), name, false), target, args, out result)) return result;
            throw new MissingMemberException(t != null ? t.FullName : target.GetType().FullName, name);
        }

        static MethodInfo[] Methods(Type type, string name, bool isStatic)
        {
            return methodCache.GetOrAdd((type, name, isStatic), k =>
            {
                MethodInfo[] all = k.Item1.GetMethods(k.Item3 ? StaticFlags : InstanceFlags);
                List<MethodInfo> exact = new List<MethodInfo>(), loose = new List<MethodInfo>();
                foreach (MethodInfo m in all)
                {
                    if (m.ContainsGenericParameters) continue;
                    if (m.Name == k.Item2) exact.Add(m);
                    else if (string.Equals(m.Name, k.Item2, StringComparison.OrdinalIgnoreCase)) loose.Add(m);
                }
                return (exact.Count > 0 ? exact : loose).ToArray();
            });
        }

        static bool TryCall(MethodInfo[] candidates, object target, object[] args, out object result)
        {
            object[] callArgs;
            MethodInfo m = ResolveMethod(candidates, args, out callArgs);
            if (m == null) { result = null; return false; }
            result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
            return true;
        }

        // Picks the applicable member with the cheapest argument conversions and returns the converted arguments.
        static T Resolve<T>(IList<T> candidates, Func<T, ParameterInfo[]> signature, object[] args, out object[] callArgs) where T : MemberInfo
        {
            T best = null;
            int bestScore = int.MaxValue, bestDepth = -1;
            bool bestExpanded = true;
            callArgs = null;
            foreach (T m in candidates)
            {
                ParameterInfo[] ps = signature(m);
                bool isParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
                for (int form = 0; form < 2; form++)
                {
                    bool expanded = form == 1;
                    if (expanded && !isParams) break;
                    int score = ScoreCall(ps, args, expanded);
                    if (score < 0) continue;
                    int depth = Depth(m.DeclaringType);
                    bool better = score < bestScore
                        || (score == bestScore && bestExpanded && !expanded)
                        || (score == bestScore && bestExpanded == expanded && depth > bestDepth);
                    if (better) { best = m; bestScore = score; bestExpanded = expanded; bestDepth = depth; }
                }
            }
            if (best != null) callArgs = BuildArgs(signature(best), args, bestExpanded);
            return best;
        }

        static MethodInfo ResolveMethod(IList<MethodInfo> candidates, object[] args, out object[] callArgs)
        {
            return Resolve(candidates, m => m.GetParameters(), args, out callArgs);
        }

        static int ScoreCall(ParameterInfo[] ps, object[] args, bool expanded)
        {
            int total = 0;
            if (!expanded)
            {
                if (ps.Length != args.Length) return -1;
                for (int i = 0; i < ps.Length; i++)
                {
                    int s = Score(args[i], ps[i].ParameterType);
                    if (s < 0) return -1;
                    total += s;
                }
                return total;
            }
            int fixedCount = ps.Length - 1;
            if (args.Length < fixedCount) return -1;
            for (int i = 0; i < fixedCount; i++)
            {
                int s = Score(args[i], ps[i].ParameterType);
                if (s < 0) return -1;
                total += s;
            }
            Type elem = ps[fixedCount].ParameterType.GetElementType();
            for (int i = fixedCount; i < args.Length; i++)
            {
                int s = Score(args[i], elem);
                if (s < 0) return -1;
                total += s;
            }
            return total + 1;
        }

        static object[] BuildArgs(ParameterInfo[] ps, object[] args, bool expanded)
        {
            object[] res = new object[ps.Length];
            int fixedCount = expanded ? ps.Length - 1 : ps.Length;
            for (int i = 0; i < fixedCount; i++) res[i] = ConvertTo(args[i], ps[i].ParameterType);
            if (expanded)
            {
                Type elem = ps[fixedCount].ParameterType.GetElementType();
                System.Array rest = System.Array.CreateInstance(elem, args.Length - fixedCount);
                for (int i = fixedCount; i < args.Length; i++) rest.SetValue(ConvertTo(args[i], elem), i - fixedCount);
                res[fixedCount] = rest;
            }
            return res;
        }

        // ---- conversions ----

        // 0 exact, 1 assignable, 2 numeric widening, 3 narrowing/enum/user implicit, -1 not convertible.
        static int Score(object value, Type to)
        {
            if (to.IsByRef || to.IsPointer) return -1;
            if (value == null) return !to.IsValueType || Nullable.GetUnderlyingType(to) != null ? 1 : -1;
            Type from = value.GetType();
            if (from == to) return 0;
            if (to.IsAssignableFrom(from)) return 1;
            if (IsNumeric(from) && IsNumeric(to)) return NumericRank(to) > NumericRank(from) ? 2 : 3;
            if (to.IsEnum && IsIntegral(from)) return 3;
            if (from.IsEnum && IsIntegral(to)) return 3;
            if (FindImplicit(from, to) != null) return 3;
            return -1;
        }

        static object ConvertTo(object value, Type to)
        {
            if (value == null)
            {
                if (to.IsValueType && Nullable.GetUnderlyingType(to) == null) throw new InvalidCastException("Cannot convert null to " + to.FullName + ".");
                return null;
            }
            object r;
            if (TryConvert(value, to, out r)) return r;
            throw new InvalidCastException("Cannot convert " + value.GetType().FullName + " to " + to.FullName + ".");
        }

        static bool TryConvert(object value, Type to, out object result)
        {
            result = value;
            Type from = value.GetType();
            if (to.IsInstanceOfType(value)) return true;
            Type under = Nullable.GetUnderlyingType(to);
            if (under != null) to = under;
            if (IsNumeric(from) && IsNumeric(to)) { result = ConvertNumber(value, to); return true; }
            if (to.IsEnum && IsIntegral(from)) { result = Enum.ToObject(to, Convert.ToInt64(value, CultureInfo.InvariantCulture)); return true; }
            if (from.IsEnum && IsIntegral(to)) { result = Convert.ChangeType(Convert.ToInt64(value, CultureInfo.InvariantCulture), to, CultureInfo.InvariantCulture); return true; }
            MethodInfo op = FindImplicit(from, to);
            if (op != null) { result = op.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null); return true; }
            return false;
        }

        static MethodInfo FindImplicit(Type from, Type to)
        {
            foreach (Type holder in new[] { from, to })
            {
                if (holder.IsPrimitive || holder == typeof(string) || holder == typeof(object)) continue;
                foreach (MethodInfo m in holder.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (m.Name != "op_Implicit" || m.ReturnType != to) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from)) return m;
                }
            }
            return null;
        }

        static object ConvertNumber(object value, Type to)
        {
            if (IsIntegral(to) && (value is float || value is double || value is decimal))
                value = Math.Truncate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, to, CultureInfo.InvariantCulture);
        }

        static bool IsNumeric(Type t)
        {
            TypeCode c = Type.GetTypeCode(t);
            return !t.IsEnum && c >= TypeCode.SByte && c <= TypeCode.Decimal;
        }

        static bool IsIntegral(Type t)
        {
            TypeCode c = Type.GetTypeCode(t);
            return !t.IsEnum && c >= TypeCode.SByte && c <= TypeCode.UInt64;
        }

        static int NumericRank(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: case TypeCode.Byte: return 1;
                case TypeCode.Int16: case TypeCode.UInt16: return 2;
                case TypeCode.Int32: case TypeCode.UInt32: return 3;
                case TypeCode.Int64: case TypeCode.UInt64: return 4;
                case TypeCode.Single: return 5;
                case TypeCode.Double: return 6;
                default: return 7;
            }
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null) return null;
            UnityEngine.Object uo = value as UnityEngine.Object;
            if (uo != null && typeof(UnityEngine.Object).IsAssignableFrom(toType) && !(bool)uo) return null;
            if (toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return Format(value);
            object r;
            if (TryConvert(value, toType, out r)) return r;
            throw new InvalidCastException("Cannot coerce " + value.GetType().FullName + " to " + toType.FullName + ".");
        }

        public static int UnboxInt32(object value) { return value == null ? 0 : value is int i ? i : (int)ConvertTo(value, typeof(int)); }
        public static float UnboxSingle(object value) { return value == null ? 0f : value is float f ? f : (float)ConvertTo(value, typeof(float)); }
        public static bool UnboxBoolean(object value) { return value == null ? false : value is bool b ? b : ToBool(value); }
        public static char UnboxChar(object value) { return value == null ? '\0' : value is char c ? c : (char)Convert.ToInt32(value, CultureInfo.InvariantCulture); }

        // ---- truthiness and equality ----

        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool b) return b;
            if (value is string s) return s.Length != 0;
            UnityEngine.Object uo = value as UnityEngine.Object;
            if (uo != null) return (bool)uo;
            if (value is char c) return c != '\0';
            if (IsNumeric(value.GetType())) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
            return true;
        }

        public static bool EqualityOperator(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null)
            {
                UnityEngine.Object uo = (a ?? b) as UnityEngine.Object;
                return uo != null && !(bool)uo;
            }
            Type ta = a.GetType(), tb = b.GetType();
            if (IsNumeric(ta) && IsNumeric(tb))
            {
                if (IsIntegral(ta) && IsIntegral(tb)) return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            }
            if (a is UnityEngine.Object && b is UnityEngine.Object) return (UnityEngine.Object)a == (UnityEngine.Object)b;
            object r;
            if (TryUserOperator("op_Equality", a, b, out r)) return ToBool(r);
            return a.Equals(b);
        }

        // ---- operators ----

        public static string op_Addition(string a, string b) { return string.Concat(a, b); }
        public static string op_Addition(string a, object b) { return string.Concat(a, Format(b)); }

        public static object InvokeBinaryOperator(string op, object a, object b)
        {
            if (op == "op_Addition" && (a is string || b is string)) return Format(a) + Format(b);
            if (a != null && b != null && IsNumeric(a.GetType()) && IsNumeric(b.GetType())) return NumericBinary(op, a, b);
            object r;
            if (a != null && b != null && TryUserOperator(op, a, b, out r)) return r;
            if (op == "op_Equality") return EqualityOperator(a, b);
            if (op == "op_Inequality") return !EqualityOperator(a, b);
            if (a is IComparable ca && b != null && a.GetType() == b.GetType())
            {
                int c = ca.CompareTo(b);
                switch (op)
                {
                    case "op_LessThan": return c < 0;
                    case "op_LessThanOrEqual": return c <= 0;
                    case "op_GreaterThan": return c > 0;
                    case "op_GreaterThanOrEqual": return c >= 0;
                }
            }
            throw new InvalidOperationException("Operator " + op + " is not defined for " + TypeName(a) + " and " + TypeName(b) + ".");
        }

        public static object InvokeUnaryOperator(string op, object a)
        {
            if (a != null && op == "op_UnaryNegation")
            {
                switch (a)
                {
                    case int i: return checked(-i);
                    case float f: return -f;
                    case double d: return -d;
                    case long l: return checked(-l);
                }
                if (IsNumeric(a.GetType()))
                {
                    if (IsIntegral(a.GetType())) return checked(-Convert.ToInt64(a, CultureInfo.InvariantCulture));
                    return -Convert.ToDouble(a, CultureInfo.InvariantCulture);
                }
            }
            if (a != null)
            {
                object[] callArgs;
                MethodInfo m = ResolveMethod(Methods(a.GetType(), op, true), new[] { a }, out callArgs);
                if (m != null) return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
            }
            throw new InvalidOperationException("Operator " + op + " is not defined for " + TypeName(a) + ".");
        }

        static object NumericBinary(string op, object a, object b)
        {
            Type ta = a.GetType(), tb = b.GetType();
            var c = CultureInfo.InvariantCulture;
            if (ta == typeof(double) || tb == typeof(double) || ta == typeof(decimal) || tb == typeof(decimal))
                return Arithmetic(op, Convert.ToDouble(a, c), Convert.ToDouble(b, c));
            if (ta == typeof(float) || tb == typeof(float))
                return Arithmetic(op, Convert.ToSingle(a, c), Convert.ToSingle(b, c));
            if (NumericRank(ta) < 4 && NumericRank(tb) < 4 && ta != typeof(uint) && tb != typeof(uint))
                return Arithmetic(op, Convert.ToInt32(a, c), Convert.ToInt32(b, c));
            return Arithmetic(op, Convert.ToInt64(a, c), Convert.ToInt64(b, c));
        }

        /// One operator on two numbers of one type; adding, subtracting and multiplying integers
        /// overflow-checked (floating-point ones have no checked form).
        static object Arithmetic<T>(string op, T x, T y) where T : System.Numerics.INumber<T>
        {
            switch (op)
            {
                case "op_Addition": return checked(x + y);
                case "op_Subtraction": return checked(x - y);
                case "op_Multiply": return checked(x * y);
                case "op_Division": return x / y;
                case "op_Modulus": return x % y;
            }
            return Compare(op, x.CompareTo(y), x == y);
        }

        static object Compare(string op, int c, bool equal)
        {
            switch (op)
            {
                case "op_LessThan": return c < 0;
                case "op_LessThanOrEqual": return c <= 0;
                case "op_GreaterThan": return c > 0;
                case "op_GreaterThanOrEqual": return c >= 0;
                case "op_Equality": return equal;
                case "op_Inequality": return !equal;
            }
            throw new InvalidOperationException("Operator " + op + " is not defined for numbers.");
        }

        static bool TryUserOperator(string op, object a, object b, out object result)
        {
            result = null;
            Type ta = a.GetType(), tb = b.GetType();
            if (ta.IsPrimitive && tb.IsPrimitive) return false;
            List<MethodInfo> candidates = new List<MethodInfo>(Methods(ta, op, true));
            if (tb != ta) candidates.AddRange(Methods(tb, op, true));
            candidates.RemoveAll(m => m.Name != op);
            if (candidates.Count == 0) return false;
            object[] callArgs;
            MethodInfo best = ResolveMethod(candidates, new[] { a, b }, out callArgs);
            if (best == null) return false;
            result = best.Invoke(null, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
            return true;
        }

        static string Format(object value)
        {
            if (value == null) return "";
            if (value is float f) return f.ToString(CultureInfo.InvariantCulture);
            if (value is double d) return d.ToString(CultureInfo.InvariantCulture);
            return value.ToString();
        }

        static string TypeName(object o) { return o == null ? "null" : o.GetType().FullName; }

        // ---- slices and enumeration ----

        public static object GetSlice(object target, string name, object[] args)
        {
            object container = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
            if (container == null) throw new NullReferenceException("Cannot index null" + (string.IsNullOrEmpty(name) ? "." : " member '" + name + "'."));
            if (container is System.Array arr)
            {
                if (arr.Rank == 1 && args.Length == 1) return arr.GetValue(NormalizeArrayIndex(arr, ToIndex(args[0])));
                return arr.GetValue(Indices(args, args.Length));
            }
            if (container is string s && args.Length == 1)
            {
                int i = ToIndex(args[0]);
                return s[i < 0 ? i + s.Length : i];
            }
            if (container is IList list && args.Length == 1)
            {
                int i = ToIndex(args[0]);
                return list[i < 0 ? i + list.Count : i];
            }
            object[] callArgs;
            PropertyInfo p = FindIndexer(container.GetType(), args, out callArgs);
            return p.GetValue(container, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
        }

        public static object SetSlice(object target, string name, object[] args)
        {
            object value = args[args.Length - 1];
            object[] index = new object[args.Length - 1];
            System.Array.Copy(args, index, index.Length);
            bool self = string.IsNullOrEmpty(name);
            object container = self ? target : GetProperty(target, name);
            if (container == null) throw new NullReferenceException("Cannot index null" + (self ? "." : " member '" + name + "'."));
            if (container is System.Array arr)
            {
                Type elem = arr.GetType().GetElementType();
                if (arr.Rank == 1 && index.Length == 1) arr.SetValue(ConvertTo(value, elem), NormalizeArrayIndex(arr, ToIndex(index[0])));
                else arr.SetValue(ConvertTo(value, elem), Indices(index, index.Length));
            }
            else if (container is IList list && index.Length == 1)
            {
                int i = ToIndex(index[0]);
                list[i < 0 ? i + list.Count : i] = value;
            }
            else
            {
                object[] callArgs;
                PropertyInfo p = FindIndexer(container.GetType(), index, out callArgs);
                if (p.GetSetMethod() == null) throw new MissingMemberException(container.GetType().FullName, p.Name + " (no setter)");
                p.SetValue(container, ConvertTo(value, p.PropertyType), BindingFlags.DoNotWrapExceptions, null, callArgs, null);
                // A struct with an indexer was changed in a copy: write it back.
                if (!self && container.GetType().IsValueType) SetProperty(target, name, container);
            }
            return value;
        }

        static PropertyInfo FindIndexer(Type type, object[] args, out object[] callArgs)
        {
            string indexerName = "Item";
            DefaultMemberAttribute dm = (DefaultMemberAttribute)Attribute.GetCustomAttribute(type, typeof(DefaultMemberAttribute));
            if (dm != null) indexerName = dm.MemberName;
            List<PropertyInfo> props = new List<PropertyInfo>();
            foreach (PropertyInfo p in type.GetProperties(InstanceFlags))
                if (p.Name == indexerName && p.GetIndexParameters().Length > 0) props.Add(p);
            PropertyInfo best = Resolve(props, p => p.GetIndexParameters(), args, out callArgs);
            if (best == null) throw new MissingMemberException(type.FullName, indexerName + "[]");
            return best;
        }

        static int[] Indices(object[] args, int count)
        {
            int[] r = new int[count];
            for (int i = 0; i < count; i++) r[i] = ToIndex(args[i]);
            return r;
        }

        static int ToIndex(object o) { return o is int i ? i : (int)ConvertTo(o, typeof(int)); }

        public static int NormalizeArrayIndex(System.Array array, int index)
        {
            return index < 0 ? index + array.Length : index;
        }

        public static IEnumerable GetEnumerable(object value)
        {
            IEnumerable e = value as IEnumerable;
            if (e == null) throw new ArgumentException("Cannot enumerate " + TypeName(value) + ".");
            return e;
        }
    }
}

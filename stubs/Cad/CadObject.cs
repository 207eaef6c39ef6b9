// Stands in for the CAD program's late-bound object model (the open drawing, its collections and the
// objects in them), which cannot run here. The checks reach it only through dynamic member names that
// come from the string table, so this is a DynamicObject that answers get, set, invoke (with arguments
// and out arguments), index and convert by name from what the caller put in. A member nobody put in
// is missing, as on the real object, and the binder throws. The scripted host's documents
// (ScriptHost.Document2, Primary, Cache), also reached only by member name, are the same kind of object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;

namespace Cad
{
    public class CadObject : DynamicObject, IEnumerable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, Func<object[], object>> methods = new Dictionary<string, Func<object[], object>>();
        private readonly List<object> items = new List<object>();

        public CadObject()
        {
        }

        /// <summary>An object that converts to, and computes with, the given value.</summary>
        public CadObject(object value)
        {
            Value = value;
        }

        /// <summary>What the object answers when it is converted or used in an operation.</summary>
        public object Value { get; set; }

        /// <summary>The items it holds, answered by index (from Base) and by enumeration.</summary>
        public IList<object> Items
        {
            get { return items; }
        }

        /// <summary>The index of the first item: 0, or 1 for a collection the host counts from 1.</summary>
        public int Base { get; set; }

        /// <summary>Puts in a property value.</summary>
        public CadObject Set(string name, object value)
        {
            values[name] = value;
            return this;
        }

        /// <summary>Puts in a method. It gets the call's arguments; it writes out arguments into them.</summary>
        public CadObject On(string name, Func<object[], object> method)
        {
            methods[name] = method;
            return this;
        }

        /// <summary>Adds items.</summary>
        public CadObject Add(params object[] added)
        {
            items.AddRange(added);
            return this;
        }

        /// <summary>A property value as put in or as set by the caller.</summary>
        public object Get(string name)
        {
            return values[name];
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return values.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            values[binder.Name] = value;
            return true;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            Func<object[], object> method;
            if (!methods.TryGetValue(binder.Name, out method))
            {
                result = null;
                return false;
            }
            result = method(args);
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            result = null;
            if (indexes.Length != 1)
            {
                return false;
            }
            if (indexes[0] is string)
            {
                return values.TryGetValue((string)indexes[0], out result);
            }
            int index = Convert.ToInt32(indexes[0]) - Base;
            if (index < 0 || index >= items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            result = items[index];
            return true;
        }

        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            if (indexes.Length != 1)
            {
                return false;
            }
            if (indexes[0] is string)
            {
                values[(string)indexes[0]] = value;
            }
            else
            {
                items[Convert.ToInt32(indexes[0]) - Base] = value;
            }
            return true;
        }

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = null;
            if (Value == null)
            {
                return !binder.Type.IsValueType;
            }
            if (binder.Type.IsInstanceOfType(Value))
            {
                result = Value;
                return true;
            }
            if (Value is IConvertible && typeof(IConvertible).IsAssignableFrom(binder.Type))
            {
                result = Convert.ChangeType(Value, binder.Type, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        public override bool TryBinaryOperation(BinaryOperationBinder binder, object arg, out object result)
        {
            result = null;
            // Without a value the object compares as itself (a null test, for one).
            if (Value == null)
            {
                return false;
            }
            dynamic left = Value;
            dynamic right = arg is CadObject ? ((CadObject)arg).Value : arg;
            switch (binder.Operation)
            {
                case ExpressionType.Equal: result = left == right; return true;
                case ExpressionType.NotEqual: result = left != right; return true;
                case ExpressionType.LessThan: result = left < right; return true;
                case ExpressionType.LessThanOrEqual: result = left <= right; return true;
                case ExpressionType.GreaterThan: result = left > right; return true;
                case ExpressionType.GreaterThanOrEqual: result = left >= right; return true;
                case ExpressionType.Add: result = left + right; return true;
                case ExpressionType.Subtract: result = left - right; return true;
                case ExpressionType.Multiply: result = left * right; return true;
                case ExpressionType.Divide: result = left / right; return true;
            }
            return false;
        }

        public override bool TryUnaryOperation(UnaryOperationBinder binder, out object result)
        {
            result = null;
            if (Value == null)
            {
                return false;
            }
            dynamic operand = Value;
            switch (binder.Operation)
            {
                case ExpressionType.IsTrue: result = operand == true; return true;
                case ExpressionType.IsFalse: result = operand == false; return true;
                case ExpressionType.Not: result = !operand; return true;
                case ExpressionType.Negate: result = -operand; return true;
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override string ToString()
        {
            return Value == null ? base.ToString() : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

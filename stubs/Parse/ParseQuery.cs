// Stand-in for the Parse client's objects and queries: the rows of a class on the server (see ParseServer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        private readonly IDictionary<string, object> fields;

        internal ParseObject(IDictionary<string, object> fields)
        {
            this.fields = fields;
        }

        /// <summary>
        /// A missing field gives default(T) here, unlike Parse, which throws KeyNotFoundException.
        /// </summary>
        public T Get<T>(string key)
        {
            return ParseServer.As<T>(fields, key);
        }
    }

    // Each call gives a new query; the server filters, then orders, then limits.
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string className;
        private Func<ParseObject, bool> where = row => true;
        private string orderKey;
        /// <summary>
        /// With no Limit call, every matching row is returned in this stub, while a Parse server
        /// returns 100 by default.
        /// </summary>
        private int limit = int.MaxValue;

        public ParseQuery(string className)
        {
            this.className = className;
        }

        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
        {
            Func<ParseObject, bool> before = where;
            return With(q => q.where = row => before(row) && values.Cast<object>().Contains(row.Get<object>(key)));
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            return With(q => q.orderKey = key);
        }

        public ParseQuery<T> Limit(int count)
        {
            return With(q => q.limit = count);
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseServer.Answer(() =>
            {
                object rows;
                ParseServer.Read("classes").TryGetValue(className, out rows);
                var found = ((List<object>)rows ?? new List<object>())
                    .Select(row => new ParseObject((Dictionary<string, object>)row)).Where(where);
                if (orderKey != null)
                {
                    found = found.OrderByDescending(row => row.Get<object>(orderKey), Comparer<object>.Create(Compare));
                }
                return (IEnumerable<T>)found.Take(limit).Cast<T>().ToList();
            });
        }

        private ParseQuery<T> With(Action<ParseQuery<T>> change)
        {
            var query = (ParseQuery<T>)MemberwiseClone();
            change(query);
            return query;
        }

        // Numbers compare by value whether stored as long or double.
        private static int Compare(object a, object b)
        {
            return a is string ? Comparer<object>.Default.Compare(a, b) : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
        }
    }
}

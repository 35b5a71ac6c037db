// Stand-in for the Parse client and its server: the server's data (config values and the rows of each class) is
// one JSON file whose path the environment variable PARSE_DATA_FILE gives; by default stubs/Parse/ParseData.json
// beside the program: { "config": { key: value }, "classes": { className: [ { field: value } ] } }.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using ObreDor.MiniJSON;

namespace Parse
{
    internal static class ParseServer
    {
        // The part "config" or "classes" of the data file, read on each request as a server would answer it.
        internal static Dictionary<string, object> Read(string part)
        {
            string path = Environment.GetEnvironmentVariable("PARSE_DATA_FILE")
                ?? Path.Combine(AppContext.BaseDirectory, "stubs", "Parse", "ParseData.json");
            var data = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(path));
            return (Dictionary<string, object>)data[part];
        }

        // The request's task: done with its answer, or faulted with the server's failure.
        internal static Task<T> Answer<T>(Func<T> request)
        {
            var task = new Task<T>(request);
            task.RunSynchronously();
            return task;
        }

        // A stored value as T (numbers are kept as long or double); default when missing.
        internal static T As<T>(IDictionary<string, object> values, string key)
        {
            object value;
            if (!values.TryGetValue(key, out value) || value == null)
            {
                return default(T);
            }
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public static class ParseExtensions
    {
        public static Task<T> OnMainThread<T>(this Task<T> task)
        {
            return task;
        }

        // Runs the continuation on the engine's main thread, on a frame after the task is done.
        public static void Then<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            UnityEngine.EngineHost.NextFrame(() =>
            {
                if (task.IsCompleted)
                {
                    continuation(task);
                }
                else
                {
                    task.Then(continuation);
                }
            });
        }
    }
}

// Stand-in for the Parse client's config: the server's config values (see ParseServer.cs).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseConfig
    {
        private readonly IDictionary<string, object> values;

        private ParseConfig(IDictionary<string, object> values)
        {
            this.values = values;
        }

        public static ParseConfig CurrentConfig { get; private set; } = new ParseConfig(new Dictionary<string, object>());

        public T Get<T>(string key)
        {
            return ParseServer.As<T>(values, key);
        }

        public static Task<ParseConfig> GetAsync()
        {
            // The task is already done when returned, unlike Parse, whose fetch runs
            // asynchronously.
            return ParseServer.Answer(() => CurrentConfig = new ParseConfig(ParseServer.Read("config")));
        }
    }
}

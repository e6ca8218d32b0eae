// Stand-in for the YamlSerializer library ("YAML Library for .NET", namespace System.Yaml), which
// no package source serves. Only the members the program calls, handing on to YamlDotNet.
using System;
using System.IO;
using System.Linq;
using YamlDotNet.RepresentationModel;

namespace System.Yaml.Serialization
{
    public class YamlSerializer
    {
        /// <summary>
        /// One YAML document; a string array becomes a sequence of scalars.
        /// </summary>
        public string Serialize(object obj)
        {
            return new YamlDotNet.Serialization.SerializerBuilder().Build().Serialize(obj);
        }

        /// <summary>
        /// Every document in the text, in order; a sequence of scalars comes back as a string[].
        /// </summary>
        public object Deserialize(string yaml, params Type[] types)
        {
            YamlStream stream = new YamlStream();
            stream.Load(new StringReader(yaml));
            return stream.Documents.Select(document => ToObject(document.RootNode)).ToArray();
        }

        private static object ToObject(YamlNode node)
        {
            YamlSequenceNode sequence = node as YamlSequenceNode;
            if (sequence != null)
            {
                object[] items = sequence.Children.Select(ToObject).ToArray();
                if (items.All(item => item == null || item is string))
                    return items.Cast<string>().ToArray();
                return items;
            }
            return ((YamlScalarNode)node).Value;
        }
    }
}

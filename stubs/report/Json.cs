// Stand-in for the report library's JSON reader (not the real library): it reads a layout file
// (.rrpt) as JSON; a missing or broken file throws.
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

namespace jp.co.systembase.json
{
    public static class Json
    {
        public static object Read(string path) => new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path, Encoding.UTF8));
    }
}

// Stand-in for the product's web service (the real one can't be had). It answers the requests of
// the lorlavan program on http://127.0.0.1:PORT/ (PORT from the first argument, default 8090) from
// the data files in data/, computing each answer from the request:
//   POST <Action Type="GetResponse"> (page and lesson requests of the main window),
//   POST <Action Type="getType13UserContent"> (patterns of lesson type 13),
//   POST <CMessage> (version, update, messages, courses, results, records, error reports),
//   GET  /page/NAME?first_name=..&second_name=.. (the pages a sendAction answer points at).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

static class Program
{
    static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    static void Main(string[] args)
    {
        string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8090") + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("Web service stand-in listening on " + prefix);

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            string answer, type = "text/xml";
            try
            {
                if (request.HttpMethod == "GET" && request.Url.AbsolutePath.StartsWith("/page/"))
                {
                    answer = Page(request.Url.AbsolutePath.Substring(6), request.QueryString["first_name"], request.QueryString["second_name"]);
                    type = "text/html";
                }
                else
                {
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    answer = Answer(XDocument.Parse(body).Root, prefix).ToString();
                }
            }
            catch (Exception ex)
            {
                answer = Error(500, ex.Message).ToString();
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + answer.Split('\n')[0]);

            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static XElement Load(string file)
    {
        return XDocument.Load(Path.Combine(Data, file)).Root;
    }

    static XElement Error(int code, string message)
    {
        return new XElement("Error", new XAttribute("code", code), new XAttribute("message", message));
    }

    static XElement FindUser(string attribute, string value, string attribute2 = null, string value2 = null)
    {
        return Load("users.xml").Elements("User").FirstOrDefault(u =>
            (string)u.Attribute(attribute) == value && (attribute2 == null || (string)u.Attribute(attribute2) == value2));
    }

    static string Encode(string text)
    {
        return WebUtility.HtmlEncode(text);
    }

    static XElement Answer(XElement root, string prefix)
    {
        if (root.Name == "CMessage")
            return MessageAnswer(root);
        if (root.Name != "Action")
            return Error(400, "Unknown request <" + root.Name + ">");

        Dictionary<string, string> p = root.Elements("Params").Elements("Param").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        string type = (string)root.Attribute("Type");
        if (type == "getType13UserContent")
        {
            XElement lesson = Load("patterns.xml").Elements("Lesson").FirstOrDefault(l => (string)l.Attribute("id") == p["lesson"]);
            return lesson == null ? Error(404, "No patterns for lesson " + p["lesson"]) : new XElement("Patterns", lesson.Elements("pattern"));
        }
        if (type != "GetResponse" || p["request"] != "get_file")
            return Error(400, "Unknown action " + type);

        string content = p["content"];
        XElement user = FindUser("firstName", p["first_name"], "lastName", p["second_name"]);
        switch (content)
        {
            case "lesson":
            case "auto_lesson":
            case "test_run":
                return Exercise(user, content);
            case "log_in":
                if (user != null)
                    return new XElement("Profile", user.Attribute("subject"), user.Attribute("lesson"), user.Attribute("firstName"), user.Attribute("lastName"));
                goto case "welcome";
            case "welcome":
            case "help":
            case "protocol":
            case "wrong_words":
                return new XElement("Action", new XAttribute("ActionName", "sendAction"), new XAttribute("content", content),
                    new XAttribute("url", prefix + "page/" + content + "?first_name=" + Uri.EscapeDataString(p["first_name"] ?? "") + "&second_name=" + Uri.EscapeDataString(p["second_name"] ?? "")));
            default:
                return Error(404, "No content " + content);
        }
    }

    /// <summary>The exercise of kind (lesson, auto_lesson, test_run) of the user's current lesson.</summary>
    static XElement Exercise(XElement user, string kind)
    {
        if (user == null)
            return Error(403, "Unknown user");

        string number = (string)user.Attribute("lesson");
        XElement exercise = Load("lessons.xml").Elements("Lesson").Where(l => (string)l.Attribute("number") == number)
            .Elements("Exercise").FirstOrDefault(e => (string)e.Attribute("kind") == kind);
        if (exercise == null)
            return Error(404, "Lesson " + number + " has no " + kind);

        return new XElement("Action", new XAttribute("ActionName", "selectexercise"), new XAttribute("count", 1),
            new XElement("a1", exercise.Attribute("type"), new XAttribute("lesson", number), exercise.Element("content")));
    }

    static XElement MessageAnswer(XElement request)
    {
        string action = (string)request.Element("Action");
        int version = (int?)request.Element("Version") ?? 0;
        Dictionary<string, string> p = request.Elements("Param").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        XElement v = Load("version.xml");
        int current = (int)v.Attribute("current");
        XElement reply = new XElement("CMessage", new XElement("Action", action));

        if (request.Element("MessageError") != null)
        {
            string report = Path.Combine(Data, "reports.log");
            File.AppendAllText(report, DateTime.Now.ToString("s") + " " + request.Element("MessageError").ToString(SaveOptions.DisableFormatting) + Environment.NewLine);
            reply.Add(new XElement("Message", "Error report " + File.ReadAllLines(report).Length + " received"));
            return reply;
        }

        XElement user = p.ContainsKey("user") ? FindUser("name", p["user"]) : null;
        switch (action)
        {
            case "ACT_CONNECT":
                reply.Add(new XElement("Message", "Connected, version " + version + " of " + current));
                return reply;
            case "ACT_CHECK_VERSION":
                reply.Add(new XElement("Version", current));
                return reply;
            case "ACT_UPDATE":
                if (version < current)
                    reply.Add(Download(v, version));
                return reply;
            case "ACT_GET_MESSAGES":
                return Messages(p["mode"], version, v);
            case "ACT_GET_COURSES":
                if (user == null)
                    break;
                string[] ids = ((string)user.Attribute("courses")).Split(',');
                XElement[] courses = Load("courses.xml").Elements("Course").Where(c => ids.Contains((string)c.Attribute("id"))).ToArray();
                return new XElement("Courses", new XAttribute("count", courses.Length),
                    courses.Select((c, i) => new XElement("a" + (i + 1), c.Attributes().Where(a => a.Name != "id"), c.Elements())));
            case "ACT_GET_COURSES_DATA":
                if (user == null)
                    break;
                return new XElement("CEvents", UserEvents(user).Skip(int.Parse(p["index"]))
                    .Select(e => new XElement("Event", e.Attributes().Where(a => a.Name != "user"))));
            case "ACT_REQUEST_RECORDS":
                reply.Add(Load("records.xml").Elements("Record").Where(r => (string)r.Attribute("category") == p["category"])
                    .OrderByDescending(r => (int)r.Attribute("value"))
                    .Select(r => new XElement("Param", r.Attribute("name"), (string)r.Attribute("value"))));
                return reply;
        }
        reply.Add(new XElement("MessageError", new XElement("Type", "ERR_SERVER"), new XElement("Request", action)));
        return reply;
    }

    static IEnumerable<XElement> UserEvents(XElement user)
    {
        return Load("events.xml").Elements("Event").Where(e => (string)e.Attribute("user") == (string)user.Attribute("name"));
    }

    /// <summary>The update offer for a program of the given version; mandatory below the minimal version.</summary>
    static XElement Download(XElement v, int version)
    {
        return new XElement("MessageDownload",
            new XElement("Source", (string)v.Attribute("source")),
            new XElement("Window", "lorlavan.download.CDownload"),
            new XElement("Number", (string)v.Attribute("current")),
            new XElement("Mandatory", version < (int)v.Attribute("minimal") ? "true" : "false"),
            new XElement("Status", "0"),
            new XElement("Download", (string)v.Attribute("download")));
    }

    /// <summary>The messages of the mode for the version; in the standard mode an update offer leads them.</summary>
    static XElement Messages(string mode, int version, XElement v)
    {
        List<XElement> messages = new List<XElement>();
        if (mode == "standard" && version < (int)v.Attribute("current"))
        {
            bool mandatory = version < (int)v.Attribute("minimal");
            string text = string.Format((string)v.Attribute("text"), (string)v.Attribute("current")) + (mandatory ? "" : " " + (string)v.Attribute("option"));
            messages.Add(new XElement("CMessage", new XElement("Message", text), Download(v, version), new XElement("MessageMarquee", new XElement("Text", text))));
        }
        foreach (XElement m in Load("messages.xml").Elements("Message").Where(m => ((string)m.Attribute("modes")).Split(',').Contains(mode)
            && version >= ((int?)m.Attribute("minVersion") ?? 0) && version <= ((int?)m.Attribute("maxVersion") ?? int.MaxValue)))
            messages.Add(new XElement("CMessage", new XElement("Message", m.Value), new XElement("MessageMarquee", new XElement("Text", m.Value))));
        return new XElement("CMessages", new XElement("Messages", messages));
    }

    /// <summary>data/pages/NAME.html with the user's names and, for protocol and wrong_words, the user's rows.</summary>
    static string Page(string name, string firstName, string lastName)
    {
        string file = Path.Combine(Data, "pages", Path.GetFileName(name) + ".html");
        if (!File.Exists(file))
            return "<html><body>No page " + Encode(name) + "</body></html>";

        XElement user = FindUser("firstName", firstName, "lastName", lastName);
        string rows = "";
        if (user != null && name == "protocol")
            rows = string.Concat(UserEvents(user).Select(e => "<tr><td>" + Encode((string)e.Attribute("Date")) + "</td><td>" + Encode((string)e.Attribute("Course"))
                + "</td><td>" + Encode((string)e.Attribute("Lesson")) + "</td><td>" + Encode((string)e.Attribute("Value")) + " %</td></tr>\n"));
        if (user != null && name == "wrong_words")
            rows = string.Concat(user.Elements("WrongWord").Select(w => "<li>" + Encode(w.Value) + "</li>\n"));

        return File.ReadAllText(file).Replace("{first_name}", Encode(firstName)).Replace("{second_name}", Encode(lastName)).Replace("{rows}", rows);
    }
}

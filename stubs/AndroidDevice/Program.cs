// The device's console: starts the app and maps typed lines to the Device's actions.
using System;
using System.Globalization;
using System.Linq;

namespace AndroidDevice
{
    public static class Program
    {
        const string Help = "commands: screen | tap <id> | type <id> <text> | item <listId> <n> | swipe <listId> <n> | longtap <id> | pull <id> | days <calendarId> <day>... | choose <file>|cancel | answer <button> | back | home | return | notifications | open <n> | jobs [all] | quit | " + Device.PhoneHelp;

        /// <summary>AndroidDevice [server base URL, else DORMEVEL_API_HOST] [--data folder]</summary>
        public static int Main(string[] args)
        {
            Device.PreloadClock();
            string host = null, data = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i]; else host = args[i];
            host ??= Environment.GetEnvironmentVariable(Device.ApiHostVariable);
            if (string.IsNullOrEmpty(host))
            {
                Console.Error.WriteLine("usage: AndroidDevice <server base URL> [--data <folder>]   (or set " + Device.ApiHostVariable + ")");
                return 2;
            }
            var device = new Device();
            device.Start(host, data);
            Console.WriteLine("data folder: " + device.DataDirectory);
            Console.WriteLine(Help);
            Console.WriteLine(device.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                var rest = w.Length > 1 ? w[1].Trim() : "";
                try
                {
                    switch (w[0].ToLowerInvariant())
                    {
                        case "screen": break;
                        case "tap": device.Tap(rest); break;
                        case "type":
                            var sp = rest.IndexOf(' ', rest.StartsWith('"') ? Math.Max(rest.IndexOf('"', 1), 0) : 0); // a field's "hint" may hold spaces
                            var t = sp < 0 ? new[] { rest } : new[] { rest.Substring(0, sp), rest.Substring(sp + 1) };
                            device.Type(t[0], t.Length > 1 ? t[1] : "");
                            break;
                        case "item":
                            var it = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                            if (it.Length < 2 || !int.TryParse(it[1], out var n)) throw new DeviceException("item <listId> <n>");
                            device.TapItem(it[0], n);
                            break;
                        case "swipe":
                            var sw = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                            if (sw.Length < 2 || !int.TryParse(sw[1], out var m)) throw new DeviceException("swipe <listId> <n>");
                            device.Swipe(sw[0], m);
                            break;
                        case "longtap": device.LongTap(rest); break;
                        case "pull": device.Pull(rest); break;
                        case "days":
                            var ds = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            if (ds.Length < 2) throw new DeviceException("days <calendarId> <day>... (a day: yyyy-MM-dd or +<days from today>)");
                            device.TapDays(ds[0], ds.Skip(1).Select(Day).ToArray());
                            break;
                        case "choose": device.Choose(rest); break;
                        case "answer": device.Answer(rest); break;
                        case "back": device.Back(); break;
                        case "home": device.Home(); break;
                        case "return": device.ReturnToApp(); break;
                        case "notifications": Console.WriteLine(device.Notifications()); continue;
                        case "open":
                            if (!int.TryParse(rest, out var k)) throw new DeviceException("open <n>");
                            device.OpenNotification(k);
                            break;
                        case "jobs": Console.WriteLine("ran " + device.RunJobs(rest == "all") + " job(s)/alarm(s)"); break;
                        case "network": case "system": case "link": case "launch": case "config": case "clock": // the phone's own (Phone.cs)
                            var told = device.PhoneCommand(w[0].ToLowerInvariant(), rest);
                            if (told != null) Console.WriteLine(told);
                            break;
                        case "quit": case "exit": device.Quit(); return 0;
                        default: Console.WriteLine(Help); continue;
                    }
                    Console.WriteLine(device.Screen());
                }
                catch (DeviceException e) { Console.WriteLine("! " + e.Message + "\n"); }
                catch (Exception e) { Console.WriteLine("! the app threw " + e.GetType().Name + ": " + e.Message + "\n"); }
            }
            device.Quit();
            return 0;
        }

        static DateTime Day(string w) => w.StartsWith('+') && int.TryParse(w.Substring(1), out var n) ? DateTime.Today.AddDays(n)
            : DateTime.TryParseExact(w, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : throw new DeviceException("a day is yyyy-MM-dd or +<days from today>, not " + w);
    }
}

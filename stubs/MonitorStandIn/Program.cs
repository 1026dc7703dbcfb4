// Stand-in bedside monitors and EtCO2 dongles for the station (see BedsideMonitor.cs and
// EtCO2Dongle.cs). Usage:
//   mono MonitorStandIn.exe [--station ADDRESS] [--start DSN] [--patient SPEC]... [--dongle SPEC]...
//   patient SPEC: uid=AB12[,device=01][,ip=LOCAL][,hr=75][,spo2=97][,sys=120][,dia=80][,rr=16]
//                 [,temp=98.6][,etco2=35][,gcs=4/5/6][,radial=3][,hrv=0]
//   dongle SPEC:  id=7[,ip=LOCAL][,etco2=38][,rr=14]
// The station address defaults to 127.0.0.1. Each patient or dongle binds its own local address
// (ip=, default 127.0.0.1): the station answers to the address a record came from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;

namespace MonitorStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            IPAddress station = IPAddress.Loopback;
            int start = 0;
            List<BedsideMonitor> monitors = new List<BedsideMonitor>();
            List<EtCO2Dongle> dongles = new List<EtCO2Dongle>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--station": station = IPAddress.Parse(args[++i]); break;
                        case "--start": start = int.Parse(args[++i]); break;
                        case "--patient": monitors.Add(ParsePatient(Spec(args[++i]))); break;
                        case "--dongle": dongles.Add(ParseDongle(Spec(args[++i]))); break;
                        default: throw new ArgumentException("unknown argument " + args[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: MonitorStandIn.exe [--station ADDRESS] [--start DSN] [--patient uid=AB12,hr=75,...]... [--dongle id=7,...]...");
                return 2;
            }
            if (monitors.Count == 0 && dongles.Count == 0)
            {
                monitors.Add(new BedsideMonitor("AB12"));
            }
            foreach (BedsideMonitor m in monitors)
            {
                m.Start(new IPEndPoint(station, 2001), start);
                Console.WriteLine("patient {0} from {1} to {2}:2001, first record {3}", m.UniqueId, m.Local, station, start);
            }
            foreach (EtCO2Dongle d in dongles)
            {
                d.Start(new IPEndPoint(station, 2011), start);
                Console.WriteLine("dongle {0} from {1} to {2}:2011", d.DongleId, d.Local, station);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static Dictionary<string, string> Spec(string text)
        {
            Dictionary<string, string> spec = new Dictionary<string, string>();
            foreach (string part in text.Split(','))
            {
                string[] pair = part.Split('=');
                spec[pair[0].Trim()] = pair[1].Trim();
            }
            return spec;
        }

        private static int Get(Dictionary<string, string> spec, string name, int value)
        {
            return spec.ContainsKey(name) ? int.Parse(spec[name]) : value;
        }

        public static BedsideMonitor ParsePatient(Dictionary<string, string> spec)
        {
            BedsideMonitor m = new BedsideMonitor(spec["uid"]);
            if (spec.ContainsKey("device")) m.DeviceId = spec["device"];
            if (spec.ContainsKey("ip")) m.Local = IPAddress.Parse(spec["ip"]);
            if (spec.ContainsKey("temp")) m.Temp = double.Parse(spec["temp"], CultureInfo.InvariantCulture);
            if (spec.ContainsKey("gcs"))
            {
                string[] gcs = spec["gcs"].Split('/');
                m.GcsE = int.Parse(gcs[0]); m.GcsV = int.Parse(gcs[1]); m.GcsM = int.Parse(gcs[2]);
            }
            m.Hr = Get(spec, "hr", m.Hr); m.Spo2 = Get(spec, "spo2", m.Spo2);
            m.Sys = Get(spec, "sys", m.Sys); m.Dia = Get(spec, "dia", m.Dia);
            m.Rr = Get(spec, "rr", m.Rr); m.Etco2 = Get(spec, "etco2", m.Etco2);
            m.Radial = Get(spec, "radial", m.Radial); m.HrVariation = Get(spec, "hrv", m.HrVariation);
            return m;
        }

        public static EtCO2Dongle ParseDongle(Dictionary<string, string> spec)
        {
            EtCO2Dongle d = new EtCO2Dongle(Get(spec, "id", 1));
            if (spec.ContainsKey("ip")) d.Local = IPAddress.Parse(spec["ip"]);
            d.Etco2 = Get(spec, "etco2", d.Etco2); d.Rr = Get(spec, "rr", d.Rr);
            return d;
        }
    }
}

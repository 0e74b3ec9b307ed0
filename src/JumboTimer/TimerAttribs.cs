using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace JumboTimer
{
    /// <summary>
    /// Everything one timer window shows and does, as EditDialog edits it and timers.xml stores it.
    /// </summary>
    public class TimerAttribs
    {
        public TimerMode Mode { get; set; }
        public TimeSpan TimeSpan { get; set; }
        public DateTime DateTime { get; set; }
        public bool Daily { get; set; }
        public bool ShowHours { get; set; } = true;
        public bool ShowDays { get; set; } = true;
        public bool ShowSeconds { get; set; } = true;
        public bool ShowTenths { get; set; } = true;
        public bool ShowInfo { get; set; } = true;
        public bool Show12Hour { get; set; }
        public bool StartOver { get; set; }
        public bool ShowTitle { get; set; } = true;
        public string Title { get; set; } = "";
        public Color BackgroundColor { get; set; } = Colors.Black;
        public Color BorderColor { get; set; } = Colors.Black;
        public Color TitleColor { get; set; } = Colors.White;
        public Color DigitsColor { get; set; } = Colors.White;
        public Color InactiveSegmentsColor { get; set; } = Color.FromRgb(40, 40, 40);
        public TimerAlarmMode AlarmMode { get; set; }
        public string SoundFile { get; set; } = "";
        public TimerPopupMode PopupMode { get; set; }
        public string PopupText { get; set; } = "";
        public bool Hide { get; set; }
        public bool AutoStart { get; set; }
        public bool Flash { get; set; }
        public bool RunDuringShutdown { get; set; }
        public bool Resume { get; set; }
        public bool TopMost { get; set; }
        public System.Drawing.Font Font { get; set; } = System.Drawing.SystemFonts.DefaultFont;
        public int Volume { get; set; } = 5;
        public bool Repeat { get; set; }
        public bool LedStyle { get; set; }
        public string Notes { get; set; } = "";

        // The window's own geometry and run state.
        public double window_left { get; set; } = 100;
        public double window_top { get; set; } = 100;
        public double window_width { get; set; } = 360;
        public double window_height { get; set; } = 120;
        public double opacity { get; set; } = 1;
        public bool prefab { get; set; }
        public DateTime timeStamp { get; set; } = new DateTime(1);
        // The most the display can show: 99 days, 23:59:59.99.
        public TimeSpan maxTime { get; set; } = new TimeSpan(99, 23, 59, 59, 990);

        /// <summary>
        /// The alarm clock time while the mode is Clock: the date and time, or only the time of a
        /// daily alarm. Empty in the other modes.
        /// </summary>
        public string alarmStr
        {
            get
            {
                if (Mode != TimerMode.Clock)
                    return "";
                return Daily ? DateTime.ToLongTimeString() : DateTime.ToString();
            }
        }

        // Every property that can be set is stored, as its type converter's invariant text.
        static IEnumerable<PropertyInfo> Stored
        {
            get { return typeof(TimerAttribs).GetProperties().Where(p => p.CanWrite); }
        }

        public TimerAttribs Clone()
        {
            return (TimerAttribs)MemberwiseClone();
        }

        public string ToXml()
        {
            XElement timer = new XElement("Timer");
            foreach (PropertyInfo p in Stored)
                timer.Add(new XElement(p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(this))));
            return timer.ToString();
        }

        /// <summary>
        /// Reads one Timer element written by ToXml; an element it lacks keeps its initial value.
        /// </summary>
        public static TimerAttribs FromXml(XElement timer)
        {
            TimerAttribs attribs = new TimerAttribs();
            foreach (PropertyInfo p in Stored)
            {
                XElement value = timer.Element(p.Name);
                if (value != null)
                    p.SetValue(attribs, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(value.Value));
            }
            return attribs;
        }

        /// <summary>
        /// The timers saved by Functions.SaveWindows; none when the file does not exist yet.
        /// </summary>
        public static List<TimerAttribs> Load(string path)
        {
            if (!File.Exists(path))
                return new List<TimerAttribs>();
            return XDocument.Load(path).Root.Elements("Timer").Select(FromXml).ToList();
        }
    }
}

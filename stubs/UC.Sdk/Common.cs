// Stand-in for the UC client's addin SDK: the addin's base types, analytics and brand values, as the addin calls them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace UC.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}

namespace UC.Common.Addin
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddinDescriptionAttribute : Attribute
    {
        public AddinDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Description { get; set; }
    }

    public abstract class AddinBase
    {
        protected AddinBase(string name, string addinDescription)
        {
            Name = name;
            AddinDescription = addinDescription;
        }

        public string Name { get; }
        public string AddinDescription { get; }

        public abstract Task Load(string strCfg);
        public abstract Task Unload();
        public abstract IAddinConfigControl CreateConfigControl();
    }

    public interface IAddinConfigControl
    {
        string SaveConfig();
        void LoadConfig(string config);
    }
}

namespace UC.Common.Analytics
{
    // The analytics service is not rebuilt: an event is printed and goes nowhere else.
    public class Analyst
    {
        public static Analyst Current { get; } = new Analyst();

        public void TrackEvent(string name, IDictionary<string, string> properties)
        {
            Console.WriteLine("analytics: " + name);
        }
    }
}

namespace UC.Common.Branding
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BrandablePropertyAttribute : Attribute
    {
        public BrandablePropertyAttribute(string property, string brand)
        {
            Property = property;
            Brand = brand;
        }

        public string Property { get; }
        public string Brand { get; }
        public int Ordinal { get; set; }
    }

    public class BrandableFieldAttribute : BrandablePropertyAttribute
    {
        public BrandableFieldAttribute(string property, string brand, string[] fields) : base(property, brand)
        {
            Fields = fields;
        }

        public string[] Fields { get; }
    }

    public static class Branding
    {
        public static Font ConfigPaneFont { get; } = new Font(FontFamily.GenericSansSerif, 9F);
        public static Font ConfigPaneSubHeaderFont { get; } = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold);
        public static Color GeneralCheckboxSliderBackgroundColor { get; } = Color.SteelBlue;

        public static class Other
        {
            public static bool SmartBusyAsDnd { get; set; }
        }
    }
}

// Stand-in for the UC client's addin SDK: its Windows Forms parts, as the addin calls them.
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UC.Common.Addin;
using UC.Common.Branding;

namespace UC.Common.Windows.Controls
{
    public class GrowLabel : Label
    {
    }

    public class NewCheckBox : CheckBox
    {
        public Color BackColorChecked { get; set; }
    }
}

namespace UC.Common.Windows.Extensions
{
    public static class ControlExtensions
    {
        // In Ordinal order, sets the property that each Brandable attribute of the control's type names,
        // on the control or on each named field's control, to the Branding value that it names.
        public static void ApplyBranding(this Control control)
        {
            var type = control.GetType();
            foreach (var attribute in type.GetCustomAttributes<BrandablePropertyAttribute>().OrderBy(a => a.Ordinal))
            {
                var value = typeof(Branding.Branding).GetProperty(attribute.Brand).GetValue(null);
                var targets = attribute is BrandableFieldAttribute field
                    ? field.Fields.Select(f => type.GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control))
                    : new object[] { control };
                foreach (var target in targets)
                {
                    target.GetType().GetProperty(attribute.Property).SetValue(target, value);
                }
            }
        }
    }
}

namespace UC.Common.Windows.Addin
{
    public abstract class WindowsAddinConfigControl : UserControl, IAddinConfigControl
    {
        // The names that the panes' Brandable attributes take with nameof.
        protected const string BackColorChecked = nameof(BackColorChecked);
        protected const string ConfigPaneFont = nameof(ConfigPaneFont);
        protected const string ConfigPaneSubHeaderFont = nameof(ConfigPaneSubHeaderFont);
        protected const string GeneralCheckboxSliderBackgroundColor = nameof(GeneralCheckboxSliderBackgroundColor);

        protected WindowsAddinConfigControl()
        {
        }

        protected WindowsAddinConfigControl(AddinBase addin)
        {
            Addin = addin;
        }

        protected AddinBase Addin { get; }

        public abstract string SaveConfig();
        public abstract void LoadConfig(string config);
    }
}

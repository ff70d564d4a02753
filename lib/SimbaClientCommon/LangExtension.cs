using System;
using System.Windows.Data;
using System.Windows.Markup;
using SimbaClient.Language.Properties;

namespace SimbaClientCommon.Common.Common
{
    /// <summary>
    /// {common:Lang Key=...}: a one-way binding to LangProvider's text for Key, so the text follows
    /// LangProvider.Culture.
    /// </summary>
    public class LangExtension : MarkupExtension
    {
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding($"[{Key}]") { Source = LangProvider.Instance, Mode = BindingMode.OneWay };
            return binding.ProvideValue(serviceProvider);
        }
    }
}

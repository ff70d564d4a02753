using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace SimbaClient.Language.Properties
{
    /// <summary>
    /// The program's texts from Langs.resx (Chinese) and its culture sets. Instance[key] is the text
    /// of key in Culture; setting Culture tells every binding to Instance to read its text again.
    /// </summary>
    public class LangProvider : INotifyPropertyChanged
    {
        private static readonly ResourceManager Langs =
            new ResourceManager("SimbaClient.Language.Properties.Langs", typeof(LangProvider).Assembly);

        private static CultureInfo _culture;

        public static LangProvider Instance { get; } = new LangProvider();

        public static CultureInfo Culture
        {
            get => _culture;
            set
            {
                _culture = value;
                Instance.PropertyChanged?.Invoke(Instance, new PropertyChangedEventArgs("Item[]"));
            }
        }

        public string this[string key] => Langs.GetString(key, _culture);

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

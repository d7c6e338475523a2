using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace WelveNex
{
    /// <summary>Этот класс отвечает за сериализацию, десериализацию настроек.
    /// <example>Например:
    /// <code>
    /// private void Form1_Load(object sender, EventArgs e)
    /// {
    ///     Settings setting = new Settings();
    ///     settings.LoadData(ref setting);
    /// }
    /// private void Form1_FormClosing(object sender, FormClosingEventArgs e)
    /// {
    ///      settings.SaveData();
    /// }
    /// </code> </example>
    /// </summary>
    [Serializable]
    public class Settings
    {

        /// <summary>Имя файла, где Сохранены настройки.</summary>
        private String settingsFile = "Settings.bin";
        /// <summary>Язык интерфейса.</summary>
        private String language;

        public String Language
        {
            get
            {
                return language;
            }
            set
            {
                language = value;
            }
        }



        /// <summary>Получить и определить имя файла где хранятся настройки.</summary>
        public String SettingsFile
        {
            get
            {
                return settingsFile;
            }
            set
            {
                settingsFile = value;
            }
        }




        /// <summary>Сохраняет объект. По умолчанию Settings.bin.</summary>
        public void SaveData()
        {
            SaveData(settingsFile);
        }

        /// <summary>Сохраняет объект.</summary>
        /// <returns>void. Объект сохраняется в файл.</returns>
        /// <param name="settingsFile">Название файла.</param>
        public void SaveData(string settingsFile)
        {
            // A null or empty name keeps the previous file; otherwise the new name is remembered
            // for later saves.
            if ((settingsFile != null) && (settingsFile != String.Empty))
            {
                this.settingsFile = settingsFile;
            }
            BinaryFormatter bin = new BinaryFormatter();
            // Create overwrites an existing file.
            FileStream stream = new FileStream(this.settingsFile, FileMode.Create, FileAccess.Write);
            // The file name field is serialized too, so a loaded instance carries the name it was
            // saved under.
            bin.Serialize(stream, this);
            stream.Close();
        }


        /// <summary>Загружает объект.</summary>
        /// <returns>void. Объект десериализуется из файла.</returns>
        /// <param name="settings">Класс Settings со значениями.</param>
        public void LoadData(ref Settings settings)
        {
            LoadData(ref settings, settingsFile);
        }


        /// <summary>Загружает объект.</summary>
        /// <returns>void. Объект десериализуется из файла.</returns>
        /// <param name="settings">Класс Settings со значениями.</param>
        /// <param name="settingsFile">Имя файла.</param>
        public void LoadData(ref Settings settings, string settingsFile)
        {
            if ((settingsFile != null) && (settingsFile != String.Empty))
            {
                this.settingsFile = settingsFile;
            }
            FileInfo file = new FileInfo(this.settingsFile);
            if (file.Exists)
            {
                try
                {
                    BinaryFormatter bin = new BinaryFormatter();
                    // Only the type named Settings is resolved; any other type name in the stream
                    // throws SerializationException, which is caught below.
                    bin.Binder = new SettingsBinder();
                    using (FileStream stream = new FileStream(this.settingsFile, FileMode.Open, FileAccess.Read))
                    {
                        settings = (Settings)bin.Deserialize(stream);
                    }
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    MessageBox.Show(SupportClass.InnerExceptions(e, true));
                }
            }
            else
            {
                String msg = "Settings file is not found \"{0}\".\nCreate the settings file?";
                String caption = "Attention!";
                // Only "ru-RU" switches the text; any other value, including null, keeps English.
                switch (language)
                {
                    case "ru-RU":
                        msg = "Не найде файл настроек \"{0}\".\nСоздать указанный файл настроек?";
                        caption = "Внимание!";
                        break;
                }

                if (MessageBox.Show(
                       String.Format(msg, this.settingsFile),
                       caption, 
                       MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Saves this instance under the chosen name; the caller's reference is not
                    // replaced.
                    SaveData();
                }
                
                
            }
        }

        /// <summary>Разрешает десериализацию только класса Settings.</summary>
        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// The assembly name is ignored, so only the full type name has to match.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Settings).FullName)
                {
                    return typeof(Settings);
                }
                throw new SerializationException(typeName);
            }
        }
    }
}

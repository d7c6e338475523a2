/*
 * Tests Settings persistence against a unique temporary file: a save and load round trip, the
 * prompt shown when the file is missing, and refusal of a file that holds another serialized type.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace WelveNex.Tests
{
    public class SettingsTests
    {
        String file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");

        [Fact]
        public void LoadDataReadsWhatSaveDataWrote()
        {
            Settings saved = new Settings();
            saved.Language = "ru-RU";
            saved.SettingsFile = file;
            saved.SaveData();
            Settings loaded = new Settings();
            loaded.SettingsFile = file;
            loaded.LoadData(ref loaded);
            File.Delete(file);
            Assert.NotSame(saved, loaded);
            Assert.Equal("ru-RU", loaded.Language);
        }

        [Fact]
        public void MissingFileIsCreatedWhenTheRussianPromptIsAnswered()
        {
            Settings settings = new Settings();
            settings.Language = "ru-RU";
            String caption = null;
            Ui.Run(() => settings.LoadData(ref settings, file), () =>
            {
                // ?? keeps the first caption seen, since later ticks find no box once it has been
                // answered.
                caption = caption ?? Ui.AnswerBox();
                return File.Exists(file);
            });
            File.Delete(file);
            Assert.Equal("Внимание!", caption);
        }

        [Fact]
        public void FileOfAnotherTypeIsRefusedWithAMessage()
        {
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                // An ArrayList serialized with BinaryFormatter gives a valid stream whose object
                // is not Settings.
                new BinaryFormatter().Serialize(stream, new ArrayList());
            }
            Settings settings = new Settings();
            Settings before = settings;
            String box = null;
            Ui.Run(() => settings.LoadData(ref settings, file), () => (box = Ui.AnswerBox()) != null);
            File.Delete(file);
            Assert.NotNull(box);
            // When LoadData refuses the file, it must leave the ref variable pointing at the
            // original object.
            Assert.Same(before, settings);
        }
    }
}

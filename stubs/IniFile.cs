// A working replacement for MadMilkman.Ini's IniFile, with only the members that SimeonRepoV.cs calls
// (Sections, Keys, Value, Load, Save). Reading and writing the file is handed to the NuGet package
// ini-parser-netstandard.
using IniParser;
using IniParser.Model;

namespace MadMilkman.Ini
{
    public class IniFile
    {
        private IniData data = new IniData();

        public IniSectionCollection Sections
        {
            get { return new IniSectionCollection(data.Sections); }
        }

        public void Load(string filePath)
        {
            data = new FileIniDataParser().ReadFile(filePath);
        }

        public void Save(string filePath)
        {
            data.Configuration.AssigmentSpacer = "";
            new FileIniDataParser().WriteFile(filePath, data, null);
        }
    }

    public class IniSectionCollection
    {
        private readonly SectionDataCollection sections;

        internal IniSectionCollection(SectionDataCollection sections)
        {
            this.sections = sections;
        }

        public void Add(string name)
        {
            sections.AddSection(name);
        }

        public IniSection this[string name]
        {
            get { return new IniSection(sections[name]); }
        }
    }

    public class IniSection
    {
        internal IniSection(KeyDataCollection keys)
        {
            Keys = new IniKeyCollection(keys);
        }

        public IniKeyCollection Keys { get; }
    }

    public class IniKeyCollection
    {
        private readonly KeyDataCollection keys;

        internal IniKeyCollection(KeyDataCollection keys)
        {
            this.keys = keys;
        }

        public void Add(string name)
        {
            keys.AddKey(name);
        }

        public IniKey this[string name]
        {
            get { return new IniKey(keys, name); }
        }
    }

    public class IniKey
    {
        private readonly KeyDataCollection keys;
        private readonly string name;

        internal IniKey(KeyDataCollection keys, string name)
        {
            this.keys = keys;
            this.name = name;
        }

        public string Value
        {
            get { return keys[name]; }
            set { keys[name] = value; }
        }
    }
}

/*
 * Holds the component's options as a WinForms settings control and keeps the split checklist in
 * step with the shared SplitsManager.SplitList. The constructor fills the checklist in SplitList
 * order, so checklist index i refers to SplitList[i], binds each checkbox to its property and
 * applies the defaults. Check changes made through SetItemCheckState or by the user pass through
 * the ItemCheck handler, which copies the new state to the matching split's Active flag.
 * GetSettings and SetSettings write and read the options as XML child elements, with one Split
 * element per checklist index.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace LiveSplit.Darksiders2
{
    public partial class Darksiders2Settings : UserControl
    {
        /// <summary>
        /// Defaults used on a fresh component and, when a saved value is present but cannot be
        /// parsed, as the fallback.
        /// </summary>
        private const bool DEFAULT_AUTOSPLIT_ENABLED = true;
        private const bool DEFAULT_NO_LOADS_ENABLED = true;
        private const bool DEFAULT_LAYOUTBAR_VISIBLE = false;
        private const bool DEFAULT_SPLIT_CHECKED = true;
        private const bool DEFAULT_AUTORESET_ENABLED = true;
        private const bool DEFAULT_TRAININGMODE_ENABLED = false;

        public bool AutoSplitEnabled { get; set; }
        public bool No_LoadsEnabled { get; set; }
        public bool LayoutBarVisible { get; set; }
        public bool AutoResetEnabled { get; set; }
        public bool TrainingModeEnabled { get; set; }

        /// <summary>
        /// Exposes the checklist itself, so check changes made through it also reach ItemCheck.
        /// </summary>
        public CheckedListBox SplitList { get { return this.cLBxSplits; } } 
        
        public Darksiders2Settings()
        {
            InitializeComponent();

            /*DEFINE SPLIT LISTS HERE*/
            foreach(Split split in SplitsManager.SplitList)
            {
                cLBxSplits.Items.Add(split.Name);
            }

            // OnPropertyChanged writes a checkbox change back to its property as soon as the box
            // is clicked.
            this.autosplitCbx.DataBindings.Add("Checked", this, "AutoSplitEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.no_loadsCbx.DataBindings.Add("Checked", this, "No_LoadsEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.showBarCbx.DataBindings.Add("Checked", this, "LayoutBarVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.autoresetCbx.DataBindings.Add("Checked", this, "AutoResetEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.trainEnabled.DataBindings.Add("Checked", this, "TrainingModeEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            
            this.AutoSplitEnabled = DEFAULT_AUTOSPLIT_ENABLED;
            this.No_LoadsEnabled = DEFAULT_NO_LOADS_ENABLED;
            this.LayoutBarVisible = DEFAULT_LAYOUTBAR_VISIBLE;
            this.AutoResetEnabled = DEFAULT_AUTORESET_ENABLED;
            this.TrainingModeEnabled = DEFAULT_TRAININGMODE_ENABLED;

            // Items start unchecked, so checking each one raises ItemCheck and sets every split
            // Active; SetSettings may later clear some of them.
            for (int i = 0; i < cLBxSplits.Items.Count; i++)
            {
                cLBxSplits.SetItemCheckState(i, CheckState.Checked);
            } 
        }

        public void SetSettings(XmlNode settings)
        {
            // A missing element turns AutoSplitEnabled and No_LoadsEnabled off, while text that is
            // present but not a bool falls back to the default: no element gives false, the text
            // "yes" gives true.
            AutoSplitEnabled = (settings["AutoSplitEnabled"] != null) ? (bool.TryParse(settings["AutoSplitEnabled"].InnerText,
                out bool parsedAutoSplitEnabled) ? parsedAutoSplitEnabled : DEFAULT_AUTOSPLIT_ENABLED) : false;
            No_LoadsEnabled = (settings["No_LoadsEnabled"] != null) ? (bool.TryParse(settings["No_LoadsEnabled"].InnerText,
                out bool parsedNo_LoadsEnabled) ? parsedNo_LoadsEnabled : DEFAULT_NO_LOADS_ENABLED) : false;
            // LayoutBarVisible, AutoResetEnabled and TrainingModeEnabled use their defaults both when
            // the element is missing and when it cannot be parsed.
            LayoutBarVisible = (settings["LayoutBarVisible"] != null) ? (bool.TryParse(settings["LayoutBarVisible"].InnerText,
                out bool parsedLayoutBarVisible) ? parsedLayoutBarVisible : DEFAULT_LAYOUTBAR_VISIBLE) : DEFAULT_LAYOUTBAR_VISIBLE;
            AutoResetEnabled = (settings["AutoResetEnabled"] != null) ? (bool.TryParse(settings["AutoResetEnabled"].InnerText,
                out bool parsedAutoResetEnabled) ? parsedAutoResetEnabled : DEFAULT_AUTORESET_ENABLED) : DEFAULT_AUTORESET_ENABLED;
            TrainingModeEnabled = (settings["TrainingModeEnabled"] != null) ? (bool.TryParse(settings["TrainingModeEnabled"].InnerText,
                out bool parsedTrainingModeEnabled) ? parsedTrainingModeEnabled : DEFAULT_TRAININGMODE_ENABLED) : DEFAULT_TRAININGMODE_ENABLED;
            

            for (int i = 0; i < cLBxSplits.Items.Count; i++)
            {
                // Splits with no saved element keep their current check state, so entries added to
                // SplitList since the settings were saved stay checked.
                if (settings["Split" + i.ToString()] != null)
                {
                    // An unparsable value leaves ParsedValue false, so the split is unchecked and
                    // made inactive.
                    bool.TryParse(settings["Split" + i.ToString()].InnerText, out bool ParsedValue);

                    if (ParsedValue)
                    {
                        cLBxSplits.SetItemCheckState(i, CheckState.Checked);
                    }
                    else if (!ParsedValue)
                    {
                        cLBxSplits.SetItemCheckState(i, CheckState.Unchecked);
                    }
                    
                    // Set directly as well because ItemCheck fires only when the check state
                    // actually changes.
                    SplitsManager.SplitList[i].Active = ParsedValue;
                }
            }
        }

        /// <summary>
        /// Writes any value through ToString; bools become "True" or "False", which bool.TryParse
        /// in SetSettings reads back regardless of case.
        /// </summary>
        static XmlElement ToElement<T>(XmlDocument document, string name, T value)
        {
            var element = document.CreateElement(name);
            element.InnerText = value.ToString();
            return element;
        }

        public XmlNode GetSettings(XmlDocument doc)
        {
            var settingsNode = doc.CreateElement("Settings");
            // Written with three components, major.minor.build; SetSettings does not read it.
            settingsNode.AppendChild(ToElement(doc, "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString(3)));
            settingsNode.AppendChild(ToElement(doc, "AutoSplitEnabled", this.AutoSplitEnabled));
            settingsNode.AppendChild(ToElement(doc, "No_LoadsEnabled", this.No_LoadsEnabled));
            settingsNode.AppendChild(ToElement(doc, "LayoutBarVisible", this.LayoutBarVisible));
            settingsNode.AppendChild(ToElement(doc, "AutoResetEnabled", this.AutoResetEnabled));
            settingsNode.AppendChild(ToElement(doc, "TrainingModeEnabled", this.TrainingModeEnabled));

            // Every index is written as true or false, so saved settings hold a state for each
            // split; keys are positional, so reordering SplitList would attach saved states to
            // different splits.
            for (int i = 0; i < cLBxSplits.Items.Count; i++)
            {
                if (cLBxSplits.GetItemCheckState(i) == CheckState.Checked)
                {
                    settingsNode.AppendChild(ToElement(doc, "Split" + i.ToString(), true));
                }
                else
                {
                    settingsNode.AppendChild(ToElement(doc, "Split" + i.ToString(), false));
                }
            }
            
            return settingsNode;
        }

        private void cLBxSplits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // NewValue is the state about to be applied; an Indeterminate value leaves Active
            // unchanged.
            if (e.NewValue == CheckState.Checked)
            {
                SplitsManager.SplitList[e.Index].Active = true;
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                SplitsManager.SplitList[e.Index].Active = false;
            }
        }

        /// <summary>
        /// Both buttons go through SetItemCheckState so that ItemCheck updates each split's Active
        /// flag.
        /// </summary>
        private void splitsClearBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < cLBxSplits.Items.Count; i++)
            {
                cLBxSplits.SetItemCheckState(i, CheckState.Unchecked);
            }
        }

        private void selectSplitsBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < cLBxSplits.Items.Count; i++)
            {
                cLBxSplits.SetItemCheckState(i, CheckState.Checked);
            }
        }
    }
}

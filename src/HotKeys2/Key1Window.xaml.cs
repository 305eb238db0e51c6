using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Threading;

namespace HotKeys2
{
    public partial class Key1Window : Window
    {
        /// <summary>
        /// Holds the Value of the selected combo item, for example "F5". Save_Click1 turns it into
        /// the saved payload only for the length of the save and then restores it, so the combo
        /// selection stays the source for the next save.
        /// </summary>
        public string Key_message;
        public string key1setting;
        public string key2setting;
        public string key3setting;
        public string key4setting;
        public string key5setting;
        /// <summary>
        /// One of 'H' (hotkey), 'W' (website), 'A' (application) or 'T' (text), set by the type
        /// radio handlers. It is written as field 1 of the saved line. If it is still the default
        /// char when saving, Save_Click1 falls into its default branch and saves a website entry.
        /// </summary>
        public char keytype;
        /// <summary>
        /// Path of this layer's file, chosen in the constructor from LayerNo. Every read and write
        /// of key lines uses it, while the header rewrite in Save_Click1 uses filepath instead.
        /// </summary>
        public string fpath;

        public static string textline0 = "0,C,1,0,L1,L1" ;
        public static string textline0a = "0,M,0,0,0,0";
        public static string textline02 = "0,C,1,0,L2,L2";
        public static string textline03 = "0,C,1,0,L3,L3";
        public static string textline04 = "0,C,1,0,L4,L4";
        /// <summary>
        /// Default key lines seeded into a new file. Each has six comma-separated fields, ending in
        /// a single space so that the second name field is not empty. textline1 is also the
        /// fallback Set_Init uses for a null or empty line.
        /// </summary>
        public static string textline1 = "1,W,https://www.melvizo.com/product/auha03/,0,MelviZo, ";
        public static string textline2 = "2,A,C:\\Windows\\write.exe,0,WordPad, ";
        public static string textline3 = "3,H,^c,67,Copy, ";
        public static string textline4 = "4,H,^v,86,Paste, ";
        public static string textline5 = "5,T,Password-abcdefg,0,Password, ";

        /// <summary>
        /// Copied from FileUtils when the class is initialized; later changes to the FileUtils
        /// fields are not seen here.
        /// </summary>
        public static string filepath = FileUtils.filepath;
        public static string filepath2 = FileUtils.filepath2;
        public static string filepath3 = FileUtils.filepath3;
        public static string filepath4 = FileUtils.filepath4;
        public static string folder = FileUtils.folder;

        // Property to store LayerNo
        public int LayerNo { get; set; }
        /// <summary>
        /// Only the value 2 changes anything: the constructor then loads a different product image
        /// and hides the two rectangles.
        /// </summary>
        public int Product { get; set; }

        // Each of the following is boolean flag for each sys key
        public Boolean CtrlFlag1 = false;
        /// <summary>
        /// The set-1 flags are toggled by the win1, ctrl1, alt1 and shift1 handlers. Save_Click1
        /// reads them to add modifier prefixes, whichever of the five keys is being edited.
        /// </summary>
        public Boolean AltFlag1 = false;
        public Boolean ShiftFlag1 = false;
        public Boolean WinFlag1 = false;

        public Boolean CtrlFlag2 = false;
        public Boolean AltFlag2 = false;
        public Boolean ShiftFlag2 = false;
        public Boolean WinFlag2 = false;

        public Boolean CtrlFlag3 = false;
        public Boolean AltFlag3 = false;
        public Boolean ShiftFlag3 = false;
        public Boolean WinFlag3 = false;

        public Boolean CtrlFlag4 = false;
        public Boolean AltFlag4 = false;
        public Boolean ShiftFlag4 = false;
        public Boolean WinFlag4 = false;

        public Boolean CtrlFlag5 = false;
        public Boolean AltFlag5 = false;
        public Boolean ShiftFlag5 = false;
        public Boolean WinFlag5 = false;

        /// <summary>
        /// key_code receives the selected item's KeyCode and is saved as field 3; keyindex receives
        /// its Key. KeyFlag records which key (1 to 5) was last selected through the
        /// KeyNSet_Checked handlers.
        /// </summary>
        public int keyindex = 0;
        public int key_code = 0;
        public int KeyFlag = 1;

        /// <summary>
        /// The order matters here. InitializeComponent must run before any control is touched; the
        /// combo must be filled before Set_Init or the new-file branch select items by index; and
        /// fpath must be set before the file is read or created.
        /// </summary>
        public Key1Window(int layerNo, int product)
        {
            LayerNo = layerNo;
            Product = product;
            InitializeComponent();

            lbCASK1.FontSize = 17;
            lbCASK1.FontWeight = FontWeights.Bold;
            // Only the header and name-box colours depend on the layer. An unknown layer is shown
            // as layer 1, which matches the file choice made further down.
            switch (LayerNo)
            {
                case 1:
                    Layer.Content = "LAYER 1";
                    Layer.Background = Brushes.FloralWhite;
                    KeyNameText_2.Background = Brushes.FloralWhite;
                    break;
                case 2:
                    Layer.Content = "LAYER 2";
                    Layer.Background = Brushes.PaleGreen;
                    KeyNameText_2.Background = Brushes.PaleGreen;
                    break;
                case 3:
                    Layer.Content = "LAYER 3";
                    Layer.Background = Brushes.Lavender;
                    KeyNameText_2.Background = Brushes.Lavender;
                    break;
                case 4:
                    Layer.Content = "LAYER 4";
                    Layer.Background = Brushes.PaleTurquoise;
                    KeyNameText_2.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    Layer.Content = "LAYER 1";
                    Layer.Background = Brushes.FloralWhite;
                    KeyNameText_2.Background = Brushes.FloralWhite;
                    break;
            }

            string imagepath = "pack://application:,,,/HotKeys2;component/Resources/L-dock3.jpg";
            // The image is a pack URI into this assembly's resources, so it loads without any file
            // on disk.
            if (product == 2)
            {
                ProductImage.Source = new BitmapImage(new Uri(imagepath));
                Rectangle1.Visibility = Visibility.Hidden;
                Rectangle2.Visibility = Visibility.Hidden;
            }

            Key1Set.Background = Brushes.White;
            Key2Set.Background = Brushes.White;
            Key3Set.Background = Brushes.White;
            Key4Set.Background = Brushes.White;
            Key5Set.Background = Brushes.White;

            //Initialize Key combo box options, name display will be key, and the remaining attribute will be accessed using Keycombitem
            //i.e. KeyComboItem w = KeyCombobox.SelectedItem as KeyComboItem;
            KeyComboBOX.DisplayMemberPath = "Value"; //Default display comboitem name as Value, can change the name by setting .DisplayMemberPath 
            // Each item's Key equals its position in Items, so Items[n] has Key n, and the list
            // runs from 0 to 86. The blank item at position 0 is what idle_hotkeys selects to
            // clear the key for non-hotkey types.
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 0, Value = "", KeyCode = 0 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 1, Value = "1", KeyCode = 49 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 2, Value = "2", KeyCode = 50 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 3, Value = "3", KeyCode = 51 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 4, Value = "4", KeyCode = 52 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 5, Value = "5", KeyCode = 53 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 6, Value = "6", KeyCode = 54 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 7, Value = "7", KeyCode = 55 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 8, Value = "8", KeyCode = 56 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 9, Value = "9", KeyCode = 57 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 10, Value = "0", KeyCode = 48 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 11, Value = "A", KeyCode = 65 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 12, Value = "B", KeyCode = 66 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 13, Value = "C", KeyCode = 67 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 14, Value = "D", KeyCode = 68 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 15, Value = "E", KeyCode = 69 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 16, Value = "F", KeyCode = 70 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 17, Value = "G", KeyCode = 71 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 18, Value = "H", KeyCode = 72 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 19, Value = "I", KeyCode = 73 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 20, Value = "J", KeyCode = 74 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 21, Value = "K", KeyCode = 75 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 22, Value = "L", KeyCode = 76 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 23, Value = "M", KeyCode = 77 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 24, Value = "N", KeyCode = 78 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 25, Value = "O", KeyCode = 79 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 26, Value = "P", KeyCode = 80 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 27, Value = "Q", KeyCode = 81 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 28, Value = "R", KeyCode = 82 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 29, Value = "S", KeyCode = 83 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 30, Value = "T", KeyCode = 84 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 31, Value = "U", KeyCode = 85 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 32, Value = "V", KeyCode = 86 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 33, Value = "W", KeyCode = 87 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 34, Value = "X", KeyCode = 88 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 35, Value = "Y", KeyCode = 89 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 36, Value = "Z", KeyCode = 90 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 37, Value = "F1", KeyCode = 112 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 38, Value = "F2", KeyCode = 113 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 39, Value = "F3", KeyCode = 114 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 40, Value = "F4", KeyCode = 115 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 41, Value = "F5", KeyCode = 116 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 42, Value = "F6", KeyCode = 117 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 43, Value = "F7", KeyCode = 118 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 44, Value = "F8", KeyCode = 119 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 45, Value = "F9", KeyCode = 120 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 46, Value = "F10", KeyCode = 121 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 47, Value = "F11", KeyCode = 122 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 48, Value = "F12", KeyCode = 123 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 49, Value = "ESC", KeyCode = 27 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 50, Value = "BS", KeyCode = 8 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 51, Value = "TAB", KeyCode = 9 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 52, Value = "ENTER", KeyCode = 13 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 53, Value = "UP", KeyCode = 38 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 54, Value = "DOWN", KeyCode = 40 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 55, Value = "LEFT", KeyCode = 37 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 56, Value = "RIGHT", KeyCode = 39 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 57, Value = "PGUP", KeyCode = 33 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 58, Value = "PGDN", KeyCode = 34 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 59, Value = "HOME", KeyCode = 36 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 60, Value = "END", KeyCode = 35 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 61, Value = "INSERT", KeyCode = 45 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 62, Value = "Space", KeyCode = 32 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 63, Value = "PrtSc", KeyCode = 44 });//VK_SNAPSHOT=44

            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 64, Value = "Pause", KeyCode = 19 });

            // Numeric-keypad operators. On save, "+" is renamed to ADD so it cannot be mistaken
            // for the Shift prefix.
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 65, Value = "+", KeyCode = 107 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 66, Value = "-", KeyCode = 109 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 67, Value = "*", KeyCode = 106 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 68, Value = "/", KeyCode = 111 });

            // Punctuation keys. On save, "," is renamed to COMMA because a raw comma would split
            // the stored line into extra fields.
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 69, Value = ".", KeyCode = 190 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 70, Value = ";", KeyCode = 186 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 71, Value = ",", KeyCode = 188 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 72, Value = "?", KeyCode = 191 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 73, Value = "~", KeyCode = 192 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 74, Value = "[", KeyCode = 219 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 75, Value = "]", KeyCode = 221 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 76, Value = "\\", KeyCode = 220 });

            // Media and system keys. They are longer than one character, so Save_Click1 saves them
            // wrapped in braces, for example {Play}.
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 77, Value = "Play", KeyCode = 179 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 78, Value = "Previous", KeyCode = 177 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 79, Value = "Next", KeyCode = 176 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 80, Value = "Volume Up", KeyCode = 175 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 81, Value = "Volume Down", KeyCode = 174 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 82, Value = "Stop", KeyCode = 178 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 83, Value = "Volume Mute", KeyCode = 173 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 84, Value = "Sleep", KeyCode = 95 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 85, Value = "Calc", KeyCode = 183 });
            KeyComboBOX.Items.Add(new KeyComboItem() { Key = 86, Value = "Mail", KeyCode = 180 });

            // What to do when Key1 settings is checked

            //Initialize Key setting mode and %fpath value, file will be created in Key 1 mode if it does not exist.
            Key1Set.IsChecked = true;
            // Cases 500 and default also reset LayerNo to 1, so later code and the Closed event
            // report layer 1 rather than the out-of-range value.
            switch (LayerNo)
            {
                case 1:
                    fpath = filepath;
                    break;
                case 2:
                    fpath = filepath2;
                    break;
                case 3:
                    fpath = filepath3;
                    break;
                case 4:
                    fpath = filepath4;
                    break;
                case 500:
                    LayerNo = 1;
                    fpath = filepath;
                    break;
                default:
                    LayerNo = 1;
                    fpath = filepath;
                    break;
            }

            // A new file gets six lines: the layer's header followed by the five default key
            // lines. The key caches are then filled from that same list, so no read-back is
            // needed.
            if (!File.Exists(fpath))
            {
                List<string> Contents = new List<string>();
                // The switch above leaves LayerNo in 1 to 4, so exactly one header is added and
                // Contents[1] to Contents[5] line up with keys 1 to 5.
                if (LayerNo == 1) Contents.Add(textline0);
                else if (LayerNo == 2) Contents.Add(textline02);
                else if (LayerNo == 3) Contents.Add(textline03);
                else if (LayerNo == 4) Contents.Add(textline04);

                Contents.Add(textline1);
                Contents.Add(textline2);
                Contents.Add(textline3);
                Contents.Add(textline4);
                Contents.Add(textline5);
                File.WriteAllLines(fpath, Contents);
                key1setting = Contents[1];
                key2setting = Contents[2];
                key3setting = Contents[3];
                key4setting = Contents[4];
                key5setting = Contents[5];
                //when first time creating the file then initialise the values on Key1 to be Z and cask
                // form display initialize.
                KeyComboBOX.SelectedItem = KeyComboBOX.Items[36];
                // Resets the three non-hotkey labels to the unselected style. Checking cask1 puts
                // the form in hotkey mode: cask1_Checked, when raised, sets keytype to 'H'.
                lbWebsite.FontSize = 18;
                lbWebsite.FontWeight = FontWeights.Normal;
                lbApp1.FontSize = 18;
                lbApp1.FontWeight = FontWeights.Normal;
                lbText1.FontSize = 18;
                lbText1.FontWeight = FontWeights.Normal;
                cask1.IsChecked = true;
            }

            else
            {
                //Initialize memo values from file if file exist..
                webtext.Text = "https://www.melvizo.com";
                // Gives every payload box a value first. Set_Init overwrites only the box that
                // matches the stored type, so the others keep these defaults when the user
                // switches type.
                apptext.Text = "C:\\Windows\\write.exe";
                textkey.Text = "Password-abcdefg";

                FileUtils.InitializeFile(fpath);

                // The indexing below requires at least six lines; a shorter file makes
                // fileLines[5] throw.
                List<string> fileLines = System.IO.File.ReadAllLines(fpath).ToList();
                key1setting = fileLines[1];
                key2setting = fileLines[2];
                key3setting = fileLines[3];
                key4setting = fileLines[4];
                key5setting = fileLines[5];

                // Loads key 1 into the form, because Key1Set is the selected key at start-up.
                Set_Init(fileLines[1]);

                //Update button 
                string[] KeyLine1 = fileLines[1].Split(',');
                // A button caption is updated only when its line has six or more fields; field 4
                // holds the display name.
                if (KeyLine1.Length > 5) Key1s.Content = KeyLine1[4];

                string[] KeyLine2 = fileLines[2].Split(',');
                if (KeyLine2.Length > 5) Key2s.Content = KeyLine2[4];

                string[] KeyLine3 = fileLines[3].Split(',');
                if (KeyLine3.Length > 5) Key3s.Content = KeyLine3[4];

                string[] KeyLine4 = fileLines[4].Split(',');
                if (KeyLine4.Length > 5) Key4s.Content = KeyLine4[4];

                string[] KeyLine5 = fileLines[5].Split(',');
                if (KeyLine5.Length > 5) Key5s.Content = KeyLine5[4];
            }
        }

        private void KeyComboBOX_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler reads the selection only when it is not null, so clearing the combo
            // leaves key_code, Key_message and keyindex unchanged. Example: choosing "F5" sets
            // key_code 116, Key_message "F5" and keyindex 41.
            ComboBox cb = sender as ComboBox;
            KeyComboItem item = cb.SelectedItem as KeyComboItem;

            if (KeyComboBOX.SelectedItem != null)
            {
                key_code = item.KeyCode;
                Key_message = item.Value;
                keyindex = item.Key;
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Puts the chosen file's full path into apptext, which Save_Click1 saves as the payload of
        /// an 'A' entry.
        /// </summary>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"; // this is my computer GUID
            openFileDialog.Filter = "All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == true)
            {
                string filePath = openFileDialog.FileName;
                apptext.Text = filePath;
            }
        }

        /// <summary>
        /// Uses the Windows Forms folder dialog because the WPF OpenFileDialog selects only files;
        /// the chosen folder path goes into apptext the same way.
        /// </summary>
        private void BrowseFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog openFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            openFolderDialog.RootFolder = Environment.SpecialFolder.MyComputer;           // this is your computer.  (only folders can be opened)
            if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string folderPath = openFolderDialog.SelectedPath;
                apptext.Text = folderPath;
            }
        }

        /// <summary>
        /// Builds one six-field line from the current form and writes it into the line of whichever
        /// key radio is checked. The line index (1 to 5) matches the leading field. Afterwards it
        /// restores Key_message and rewrites the header of the layer-1 file.
        /// </summary>
        private void Save_Click1(object sender, RoutedEventArgs e)
        {
            //Check Radiobutton status to determine the Key_message type 
            //H = Hotkeys , W = Website, A = Application, T = Text 
            string originalKeyMessage = Key_message;

            // Key_message was saved above because the 'H' branch rewrites it into hotkey notation,
            // and it must return to the plain combo value afterwards.
            switch (keytype)
            {
                // Example: with Ctrl and Alt checked and "F5" selected, "F5" becomes "{F5}", then
                // "%{F5}", then "^%{F5}". Each prefix is prepended, so the final order is always
                // Win, Ctrl, Alt, Shift, then the key.
                case 'H':
                    // After these renames, "+" in a saved payload only ever means Shift, which is
                    // what Set_Init relies on. The renamed "," also keeps the stored line at six
                    // fields.
                    if (Key_message == "+") Key_message = "ADD";
                    if (Key_message == ",") Key_message = "COMMA";
                    // A single character is lowercased, so "C" with Ctrl becomes "^c". Longer
                    // names are wrapped in braces, such as {ENTER}, {ADD} or {COMMA}.
                    if (Key_message.Length == 1) Key_message = Key_message.ToLower(); else Key_message = "{" + Key_message + "}";
                    if (ShiftFlag1) Key_message = "+" + Key_message;
                    if (AltFlag1) Key_message = "%" + Key_message;
                    if (CtrlFlag1) Key_message = "^" + Key_message;
                    if (WinFlag1) Key_message = "#" + Key_message;
                    break;

                // For website and application entries the payload is the box text unchanged, and
                // key_code is whatever the combo holds (0 after idle_hotkeys).
                case 'W':
                    Key_message = webtext.Text;
                    break;

                case 'A':
                    Key_message = apptext.Text;
                    break;

                // Commas are replaced with {COMMA} because the file is split on commas. For
                // example "a,b" is saved as "a{COMMA}b", and the line still has six fields.
                case 'T':
                    string txt = textkey.Text;
                    if (txt.Contains(","))
                    {
                        Key_message = txt.Replace(",", "{COMMA}");
                    }
                    else
                    {
                        Key_message = txt;
                    }
                    break;

                // Reached when keytype was never set by a type radio. A fixed website payload is
                // saved and keytype is forced to 'W', so the line stays valid.
                default:
                    Key_message = "https://www.melvizo.com/";
                    keytype = 'W';
                    break;
            }

            //To avoid empty key names, fill empty 
            if (KeyNameText.Text == "" && KeyNameText_2.Text == "") { KeyNameText.Text = " "; KeyNameText_2.Text = " "; }
            else if (KeyNameText_2.Text == "") KeyNameText_2.Text = " ";
            // Access the text file and check for key1 value.. if checked then update first line of file.

            if (File.Exists(fpath))
            {
                // Nothing is saved if the file does not exist. If no key radio is checked, the
                // lines are written back unchanged. Blank names were replaced with a space above
                // so that the name fields are never empty.
                string[] oldlines = File.ReadAllLines(fpath);
                if (Key1Set.IsChecked == true)
                {
                    // Example: a Ctrl+C hotkey named "Copy" with an empty second name is saved as
                    // "1,H,^c,67,Copy, ".
                    oldlines[1] = string.Format("1,{0},{1},{2},{3},{4}",keytype,Key_message,key_code,KeyNameText.Text,KeyNameText_2.Text);
                    // Keeps the cache in step with the file, so reselecting this key through
                    // Key1Set_Checked shows the saved values without rereading the file.
                    key1setting = oldlines[1];
                    Key1s.Content = KeyNameText.Text; //Display name
                    Key1Set.Background = Brushes.LightBlue;
                }
                else if (Key2Set.IsChecked == true)
                {
                    oldlines[2] = string.Format("2,{0},{1},{2},{3},{4}", keytype, Key_message, key_code, KeyNameText.Text, KeyNameText_2.Text);
                    key2setting = oldlines[2];
                    Key2s.Content = KeyNameText.Text;
                    Key2Set.Background = Brushes.LightBlue;
                }
                else if (Key3Set.IsChecked == true)
                {
                    oldlines[3] = string.Format("3,{0},{1},{2},{3},{4}", keytype, Key_message, key_code, KeyNameText.Text, KeyNameText_2.Text);
                    key3setting = oldlines[3];
                    Key3s.Content = KeyNameText.Text;
                    Key3Set.Background = Brushes.LightBlue;
                }
                else if (Key4Set.IsChecked == true)
                {
                    oldlines[4] = string.Format("4,{0},{1},{2},{3},{4}", keytype, Key_message, key_code, KeyNameText.Text, KeyNameText_2.Text);
                    key4setting = oldlines[4];
                    Key4s.Content = KeyNameText.Text;
                    Key4Set.Background = Brushes.LightBlue;
                }
                else if (Key5Set.IsChecked == true)
                {
                    oldlines[5] = string.Format("5,{0},{1},{2},{3},{4}", keytype, Key_message, key_code, KeyNameText.Text, KeyNameText_2.Text);
                    key5setting = oldlines[5];
                    Key5s.Content = KeyNameText.Text;
                    Key5Set.Background = Brushes.LightBlue;
                }
                // if there is no checking then data cannot be saved
                File.WriteAllLines(fpath, oldlines);
            }

            //Reassigning the Key_message back to original value
            Key_message = originalKeyMessage;
            // Blocks the UI thread for 100 ms before the header file is opened again.
            System.Threading.Thread.Sleep(100);

            // Line 0 need to be amended with details, use simpler yet imperfect solution. 
            // 0,C,1,0 => 0,C,1,0,L1,L1
            if (LayerNo != 1 || LayerNo != 500) //Existing only allows LayerNo 1,2,3,4, any default err(500) will assume as layer 1 and screen refreshed
            {
                // Reads filepath, the layer-1 file, rather than fpath. The header of that file is
                // what records the layer saved last.
                List<string> fileLines1 = File.ReadAllLines(filepath).ToList();
                string fileline1 = fileLines1[0];

                // layer 1 do nothing, other layer will amend the hardcoded file 
                string[] stringArr = fileline1.Split(',');
                // Example: header "0,C,1,0,L1,L1" saved from layer 3 becomes "0,C,1,0,L1,L3"; only
                // the last field and field 1 change. Layer 1 matches no branch, so the header is
                // written back as it was read.
                if (LayerNo == 2)
                {
                    stringArr[stringArr.Length - 1] = "L2";
                    stringArr[1] = "C";
                }
                else if (LayerNo == 3)
                {
                    stringArr[stringArr.Length - 1] = "L3";
                    stringArr[1] = "C";
                }
                else if (LayerNo == 4)
                {
                    stringArr[stringArr.Length - 1] = "L4";
                    stringArr[1] = "C";
                }

                // Rejoins the fields with commas, so the header keeps its field count; only field
                // values change.
                String result = String.Join(",", stringArr);
                fileLines1[0] = result;
                File.WriteAllLines(filepath, fileLines1);
            }
        }

        /// <summary>
        /// Carries the layer number of the closing window to subscribers of Key1WindowClosed.
        /// </summary>
        public class Key1WindowClosedEventArgs : EventArgs
        {
            public int KeyLayerNo { get; }

            public Key1WindowClosedEventArgs(int keylayerNo)
            {
                KeyLayerNo = keylayerNo;
            }
        }

        /// <summary>
        /// Raised from OnClosed after the window has closed. Subscribers get the sender and the
        /// layer number.
        /// </summary>
        public event EventHandler<Key1WindowClosedEventArgs> Key1WindowClosed;

        protected virtual void OnKey1WindowClosed(Key1WindowClosedEventArgs e)
        {
            Key1WindowClosed?.Invoke(this, e);
        }

        // Override the Closed event handler
        protected override void OnClosed(EventArgs e)
        {
            // The base handler runs first. LayerNo may have been reset to 1 in the constructor, so
            // that is the value reported for out-of-range layers.
            base.OnClosed(e);
            OnKey1WindowClosed(new Key1WindowClosedEventArgs(LayerNo));
        }

        /// <summary>
        /// Marks the selected type's label at size 17 bold and the others at 18 normal, greys out
        /// the three payload boxes and hides the browse buttons. The modifier checkboxes are shown
        /// in black as active.
        /// </summary>
        private void cask1_Checked(object sender, RoutedEventArgs e)
        {
            lbCASK1.FontSize = 17;
            lbCASK1.FontWeight = FontWeights.Bold;
            lbWebsite.FontSize = 18;
            lbWebsite.FontWeight = FontWeights.Normal;
            lbApp1.FontSize = 18;
            lbApp1.FontWeight = FontWeights.Normal;
            Browse.Visibility=Visibility.Hidden;
            BrowseFolder.Visibility = Visibility.Hidden;
            lbText1.FontSize = 18;
            lbText1.FontWeight = FontWeights.Normal;
            webtext.Foreground = Brushes.WhiteSmoke;
            apptext.Foreground = Brushes.WhiteSmoke;
            textkey.Foreground = Brushes.WhiteSmoke;
            win1.Foreground= Brushes.Black;
            ctrl1.Foreground = Brushes.Black;
            shift1.Foreground= Brushes.Black;
            alt1.Foreground = Brushes.Black;
            keytype = 'H';
        }

        /// <summary>
        /// Same label pattern with the website box active. idle_hotkeys greys the modifiers and
        /// clears the combo, so a saved website line carries key code 0.
        /// </summary>
        private void web1_Checked(object sender, RoutedEventArgs e)
        {
            lbWebsite.FontSize = 17;
            lbWebsite.FontWeight = FontWeights.Bold;
            lbCASK1.FontSize = 18;
            lbCASK1.FontWeight = FontWeights.Normal;
            lbApp1.FontSize = 18;
            lbApp1.FontWeight = FontWeights.Normal;
            Browse.Visibility = Visibility.Hidden;
            BrowseFolder.Visibility = Visibility.Hidden;
            lbText1.FontSize = 18;
            lbText1.FontWeight = FontWeights.Normal;
            webtext.Foreground = Brushes.Black;
            apptext.Foreground = Brushes.WhiteSmoke;
            textkey.Foreground = Brushes.WhiteSmoke;
            idle_hotkeys();
            keytype = 'W';
        }

        /// <summary>
        /// The only type that shows the browse buttons, because its payload is a file or folder
        /// path placed into apptext.
        /// </summary>
        private void app1_Checked(object sender, RoutedEventArgs e)
        {
            lbApp1.FontSize = 17;
            lbApp1.FontWeight = FontWeights.Bold;
            Browse.Visibility=Visibility.Visible;
            BrowseFolder.Visibility = Visibility.Visible;
            lbCASK1.FontSize = 18;
            lbCASK1.FontWeight = FontWeights.Normal;
            lbWebsite.FontSize = 18;
            lbWebsite.FontWeight = FontWeights.Normal;
            lbText1.FontSize = 18;
            lbText1.FontWeight = FontWeights.Normal;
            webtext.Foreground = Brushes.WhiteSmoke;
            apptext.Foreground = Brushes.Black;
            textkey.Foreground = Brushes.WhiteSmoke;
            idle_hotkeys();
            keytype = 'A';
        }

        /// <summary>
        /// Text entries use textkey as the payload. Commas typed there are escaped as {COMMA} on
        /// save.
        /// </summary>
        private void text1_Checked(object sender, RoutedEventArgs e)
        {
            lbText1.FontSize = 17;
            lbText1.FontWeight = FontWeights.Bold;
            lbCASK1.FontSize = 18;
            lbCASK1.FontWeight = FontWeights.Normal;
            lbWebsite.FontSize = 18;
            lbWebsite.FontWeight = FontWeights.Normal;
            lbApp1.FontSize = 18;
            lbApp1.FontWeight = FontWeights.Normal;
            Browse.Visibility = Visibility.Hidden;
            BrowseFolder.Visibility = Visibility.Hidden;
            webtext.Foreground = Brushes.WhiteSmoke;
            apptext.Foreground = Brushes.WhiteSmoke;
            textkey.Foreground = Brushes.Black;
            idle_hotkeys();
            keytype = 'T';
        }

        /// <summary>
        /// The font size goes down by one on check and up by one on uncheck. WPF raises Checked and
        /// Unchecked only when the value changes, so each decrement is paired with one increment.
        /// </summary>
        private void win1_Checked(object sender, RoutedEventArgs e)
        {
            win1.FontSize -= 1;
            win1.FontWeight = FontWeights.Bold;
            WinFlag1 = true;
        }

        private void win1_Unchecked(object sender, RoutedEventArgs e)
        {
            win1.FontSize += 1;
            win1.FontWeight = FontWeights.Normal;
            WinFlag1 = false;
        }

        private void ctrl1_Checked(object sender, RoutedEventArgs e)
        {
            ctrl1.FontSize -= 1;
            ctrl1.FontWeight = FontWeights.Bold;
            CtrlFlag1 = true;
        }

        private void ctrl1_Unchecked(object sender, RoutedEventArgs e)
        {
            ctrl1.FontSize += 1;
            ctrl1.FontWeight = FontWeights.Normal;
            CtrlFlag1 = false;
        }

        private void alt1_Checked(object sender, RoutedEventArgs e)
        {
            alt1.FontSize -= 1;
            alt1.FontWeight = FontWeights.Bold;
            AltFlag1 = true;
        }

        private void alt1_Unchecked(object sender, RoutedEventArgs e)
        {
            alt1.FontSize += 1;
            alt1.FontWeight = FontWeights.Normal;
            AltFlag1 = false;
        }

        private void shift1_Checked(object sender, RoutedEventArgs e)
        {
            shift1.FontSize -= 1;
            shift1.FontWeight = FontWeights.Bold;
            ShiftFlag1 = true;
        }

        private void shift1_Unchecked(object sender, RoutedEventArgs e)
        {
            shift1.FontSize += 1;
            shift1.FontWeight = FontWeights.Normal;
            ShiftFlag1 = false;
        }

        private void Key1Content_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Loads key 1's cached line into the form and darkens its button while the other four stay
        /// light. The same pattern repeats for keys 2 to 5.
        /// </summary>
        private void Key1Set_Checked(object sender, RoutedEventArgs e)
        {
            Set_Init(key1setting);
            KeyFlag = 1;
            KeyName.Content = "Key 1 Name";
            Key1s.Background = new SolidColorBrush(Colors.DarkGray);
            Key2s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key3s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key4s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key5s.Background = new SolidColorBrush(Colors.Gainsboro);
        }

        private void Key2Set_Checked(object sender, RoutedEventArgs e)
        {
            Set_Init(key2setting);
            KeyFlag = 2;
            KeyName.Content = "Key 2 Name";
            Key1s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key2s.Background = new SolidColorBrush(Colors.DarkGray);
            Key3s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key4s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key5s.Background = new SolidColorBrush(Colors.Gainsboro);
        }

        private void Key3Set_Checked(object sender, RoutedEventArgs e)
        {
            Set_Init(key3setting);
            KeyFlag = 3;
            KeyName.Content = "Key 3 Name";
            Key1s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key2s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key3s.Background = new SolidColorBrush(Colors.DarkGray);
            Key4s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key5s.Background = new SolidColorBrush(Colors.Gainsboro);
        }

        private void Key4Set_Checked(object sender, RoutedEventArgs e)
        {
            Set_Init(key4setting);
            KeyFlag = 4;
            KeyName.Content = "Key 4 Name";
            Key1s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key2s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key3s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key4s.Background = new SolidColorBrush(Colors.DarkGray);
            Key5s.Background = new SolidColorBrush(Colors.Gainsboro);
        }

        private void Key5Set_Checked(object sender, RoutedEventArgs e)
        {
            Set_Init(key5setting);
            KeyFlag = 5;
            KeyName.Content = "Key 5 Name";
            Key1s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key2s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key3s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key4s.Background = new SolidColorBrush(Colors.Gainsboro);
            Key5s.Background = new SolidColorBrush(Colors.DarkGray);
        }

        private void KeyName_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Fills the whole form from one key line: type radio, payload box, modifier checkboxes,
        /// combo selection, both name boxes and the caption of that key's button.
        /// </summary>
        private void Set_Init(string linecontent)
        {
            // A null or empty line is replaced by the default key-1 line, so the form always has
            // something to show.
            if (string.IsNullOrEmpty(linecontent))
            {
                linecontent = textline1;
            }

            string[] KeyLine = linecontent.Split(',');
            //Just in case line is corrupted due to unknown reasons,will reinitailise file
            if (KeyLine.Length < 6)
            {
                // A line with fewer than six fields is padded, and fields 1 to 5 are overwritten
                // with the key-1 defaults. Field 0 keeps its original text, which the int.Parse at
                // the end requires to be an integer.
                Array.Resize(ref KeyLine, 6);
                KeyLine[1] = "W";
                KeyLine[2] = "https://www.melvizo.com/product/auha03/";
                KeyLine[3] = "0";
                KeyLine[4] = "MelviZo";
                KeyLine[5] = " ";
            }
            // A type other than H, W, A or T matches no case and leaves the radios and payload
            // boxes as they were; only the names and caption below are updated.
            switch (KeyLine[1])
            {
                case "H":
                    lbWebsite.FontSize = 18;
                    lbWebsite.FontWeight = FontWeights.Normal;
                    lbApp1.FontSize = 18;
                    lbApp1.FontWeight = FontWeights.Normal;
                    lbText1.FontSize = 18;
                    lbText1.FontWeight = FontWeights.Normal;
                    cask1.IsChecked = true;
                    win1.Foreground = Brushes.Black;
                    ctrl1.Foreground = Brushes.Black;
                    shift1.Foreground = Brushes.Black;
                    alt1.Foreground = Brushes.Black;

                    // All four are cleared first, so modifiers left over from the previously shown
                    // key do not carry over.
                    win1.IsChecked = ctrl1.IsChecked = alt1.IsChecked = shift1.IsChecked = false;

                    // Each prefix character turns its checkbox back on. For example "^+c" checks
                    // Ctrl and Shift. Because the "+" key is saved as {ADD}, a "+" here always
                    // means Shift.
                    if (KeyLine[2].Contains("^")) ctrl1.IsChecked = true;
                    if (KeyLine[2].Contains("%")) alt1.IsChecked = true;
                    if (KeyLine[2].Contains("+")) shift1.IsChecked = true;
                    if (KeyLine[2].Contains("#")) win1.IsChecked = true;

                    // Update keycode from the specific index

                    int key_code;
                    // Finds the combo item whose KeyCode equals field 3; for example 67 selects
                    // "C". If no item matches, the item at position key_code - 1 is selected
                    // instead.
                    if (int.TryParse(KeyLine[3], out key_code))
                    {
                        KeyComboItem match = KeyComboBOX.Items.OfType<KeyComboItem>().FirstOrDefault(item => item.KeyCode == key_code);
                        if (match != null)
                        {
                            KeyComboBOX.SelectedItem = match;
                        }
                        else KeyComboBOX.SelectedItem = KeyComboBOX.Items[key_code - 1];
                    }
                    break;

                // Selecting web1 raises web1_Checked (if that handler is attached to the radio),
                // which sets keytype to 'W' so a later save keeps this type.
                case "W":
                    webtext.Text = KeyLine[2];
                    lbWebsite.FontSize = 17;
                    lbWebsite.FontWeight = FontWeights.Bold;
                    lbCASK1.FontSize = 18;
                    lbCASK1.FontWeight = FontWeights.Normal;
                    lbApp1.FontSize = 18;
                    lbApp1.FontWeight = FontWeights.Normal;
                    lbText1.FontSize = 18;
                    lbText1.FontWeight = FontWeights.Normal;
                    web1.IsChecked = true;
                    idle_hotkeys();
                    break;

                case "A":
                    apptext.Text = KeyLine[2];
                    lbApp1.FontSize = 17;
                    lbApp1.FontWeight = FontWeights.Bold;
                    lbCASK1.FontSize = 18;
                    lbCASK1.FontWeight = FontWeights.Normal;
                    lbWebsite.FontSize = 18;
                    lbWebsite.FontWeight = FontWeights.Normal;
                    lbText1.FontSize = 18;
                    lbText1.FontWeight = FontWeights.Normal;
                    app1.IsChecked = true;
                    idle_hotkeys();
                    break;

                case "T":
                    textkey.Text = KeyLine[2];
                    lbText1.FontSize = 17;
                    lbText1.FontWeight = FontWeights.Bold;
                    lbCASK1.FontSize = 18;
                    lbCASK1.FontWeight = FontWeights.Normal;
                    lbWebsite.FontSize = 18;
                    lbWebsite.FontWeight = FontWeights.Normal;
                    lbApp1.FontSize = 18;
                    lbApp1.FontWeight = FontWeights.Normal;
                    text1.IsChecked = true;
                    idle_hotkeys();
                    break;
            }
            // Field 4 is the name shown on the key's button; field 5 is the second name saved next
            // to it.
            KeyNameText.Text = KeyLine[4];
            KeyNameText_2.Text = KeyLine[5];

            // Field 0 picks which button caption to refresh. Numbers outside 1 to 5 update none.
            int keyNo = int.Parse(KeyLine[0]);
            switch (keyNo)
            {
                case 1: Key1s.Content = KeyLine[4]; break;
                case 2: Key2s.Content = KeyLine[4]; break;
                case 3: Key3s.Content = KeyLine[4]; break;
                case 4: Key4s.Content = KeyLine[4]; break;
                case 5: Key5s.Content = KeyLine[4]; break;
            }
        }

        /// <summary>
        /// Used by the website, application and text types. Selecting the blank item at position 0
        /// makes KeyComboBOX_SelectionChanged set key_code to 0 and Key_message to "".
        /// </summary>
        private void idle_hotkeys()
        {
            win1.Foreground = Brushes.LightGray;
            ctrl1.Foreground = Brushes.LightGray;
            shift1.Foreground = Brushes.LightGray;
            alt1.Foreground = Brushes.LightGray;
            KeyComboBOX.SelectedItem = KeyComboBOX.Items[0];
        }

        private void apptext_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void textkey_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Key is the item's position in the combo, Value is the text shown and used as the hotkey
        /// name, and KeyCode is the number saved in field 3 and matched by Set_Init.
        /// </summary>
        public class KeyComboItem //SelectedItem of combo box is able to return "Key" value, It is like a list for string int and int values
        {
            public int Key { get; set; }
            public string Value { get; set; }
            public int KeyCode { get; set; }
        }

        /// <summary>
        /// Makes the arrow keys wrap around: with the 87 items added in the constructor, Down on
        /// position 86 goes to 0 and Up on 0 goes to 86. Setting Handled stops the combo's own
        /// arrow handling from moving the selection a second time.
        /// </summary>
        private void KeyComboBOX_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (e.Key == Key.Down)
            {
                if (comboBox.SelectedIndex == comboBox.Items.Count - 1)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex++;
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                if (comboBox.SelectedIndex == 0)
                {
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
                else
                {
                    comboBox.SelectedIndex--;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checking the radio raises its Checked handler, which loads that key into the form.
        /// Clicking a key that is already selected does not change IsChecked, so the form is not
        /// reloaded.
        /// </summary>
        private void Key1s_Click(object sender, RoutedEventArgs e)
        {
            Key1Set.IsChecked = true;
        }

        private void Key2s_Click(object sender, RoutedEventArgs e)
        {
            Key2Set.IsChecked = true;
        }

        private void Key3s_Click(object sender, RoutedEventArgs e)
        {
            Key3Set.IsChecked = true;
        }

        private void Key4s_Click(object sender, RoutedEventArgs e)
        {
            Key4Set.IsChecked = true;
        }

        private void Key5s_Click(object sender, RoutedEventArgs e)
        {
            Key5Set.IsChecked = true;
        }
    }
}

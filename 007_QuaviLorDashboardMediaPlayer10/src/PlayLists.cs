/*
 * Lets the user browse and edit the playlists of a hosted Windows Media Player control from a
 * borderless, topmost form. On load the combo box is filled with every playlist in the player's
 * collection, and the list box is filled with the selected playlist's entries. Changing the combo
 * selection refills the entries. The buttons add files, remove selected entries, and create or
 * delete playlists, and each one repopulates the lists afterwards. Double-clicking an entry makes
 * its playlist current and plays that entry. A context menu on the list changes SortOrder and
 * DispInfo, which every later refill and play reads.
 */
namespace QuaviLor.Dashboard.MediaPlayer10
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AxWMPLib;
    using QuaviLor.Dashboard.Components;

    /// <summary>
    /// The form only holds a reference to the player passed in: Dispose releases the designer
    /// components and leaves the player alone.
    /// </summary>
    public class Playlists : ComponentForm
    {
        #region Finsihed
        private AxWindowsMediaPlayer player;
        private Button btnAdd;
        private ListBox lbItems;
        private ComboBox ddPlaylists;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Button btnCancel;
        private Label label1;
        private Button btnRemove;
        private Button btnAddPL;
        private Button btnRemPL;
        private Panel pnPL;
        private Label label2;
        private Button btnAddPL1;
        private TextBox tbNewPL;
        private Button btnCancelPL;
        /// <summary>
        /// Set false while PopulateMediaEntries refills the list box and back to true afterwards,
        /// even when that refill ends early on an exception.
        /// </summary>
        private bool blnChange = true;
        /// <summary>
        /// Attribute name written to the playlist's SortAttribute before listing, playing or
        /// removing entries; the context menu handlers change it.
        /// </summary>
        private string SortOrder = "Title";
        /// <summary>
        /// Media attribute appended in parentheses after each entry name, so a song "Intro" whose
        /// Author is "Band" shows as "Intro (Band)"; an empty value shows the name alone.
        /// </summary>
        private string DispInfo = "Author";

        /// <summary>
        /// Write-only; it recolours only the heading label.
        /// </summary>
        public Color TextColor
        {
            set { this.label1.ForeColor = value; }
        }
        #endregion    


        public Playlists(AxWindowsMediaPlayer inPlayer)
        {
            InitializeComponent();

            #region "Context Menu"

            // Every handler reaches playlists through this reference, so it must be set before the
            // Load event calls the populate methods.
            this.player = inPlayer;
                
            MenuItem m_Sort = new MenuItem("Sort");

            MenuItem m_Title = new MenuItem("Sort by Title", new EventHandler(cm_Title));
            MenuItem m_Album = new MenuItem("Sort by Album", new EventHandler(cm_Album));
            MenuItem m_Artist = new MenuItem("Sort by Artist", new EventHandler(cm_Artist));
            MenuItem m_Genre = new MenuItem("Sort by Genre", new EventHandler(cm_Genre));

            MenuItem[] mySortItems = new MenuItem[]{m_Title,
                                m_Album,
                                m_Artist,
                                m_Genre};
            m_Sort.MenuItems.AddRange(mySortItems);

            MenuItem[] items = new MenuItem[]{m_Sort};
            ContextMenu m_Main = new ContextMenu(items);
            // The menu is attached only to the entry list, so sorting is offered by right-clicking
            // it.
            this.lbItems.ContextMenu = m_Main;
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Passing null selects the player's current playlist. This call comes first because
            // PopulateMediaEntries reads the combo's selected index.
            this.PopulatePlaylists(null);
            this.PopulateMediaEntries();
        }

        #region Windows Form Designer generated code
        private Container components = null;

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Playlists));
            this.btnAdd = new System.Windows.Forms.Button();
            this.lbItems = new System.Windows.Forms.ListBox();
            this.ddPlaylists = new System.Windows.Forms.ComboBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddPL = new System.Windows.Forms.Button();
            this.btnRemPL = new System.Windows.Forms.Button();
            this.pnPL = new System.Windows.Forms.Panel();
            this.btnAddPL1 = new System.Windows.Forms.Button();
            this.tbNewPL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancelPL = new System.Windows.Forms.Button();
            this.pnPL.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(8, 200);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(24, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "+";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbItems
            // 
            this.lbItems.BackColor = System.Drawing.Color.White;
            this.lbItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbItems.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbItems.ForeColor = System.Drawing.Color.Navy;
            this.lbItems.Location = new System.Drawing.Point(8, 64);
            this.lbItems.Name = "lbItems";
            this.lbItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbItems.Size = new System.Drawing.Size(272, 119);
            this.lbItems.TabIndex = 4;
            this.lbItems.DoubleClick += new System.EventHandler(this.lbItems_DoubleClick);
            // 
            // ddPlaylists
            // 
            this.ddPlaylists.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddPlaylists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddPlaylists.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddPlaylists.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.ddPlaylists.Location = new System.Drawing.Point(8, 40);
            this.ddPlaylists.MaxDropDownItems = 10;
            this.ddPlaylists.Name = "ddPlaylists";
            this.ddPlaylists.Size = new System.Drawing.Size(272, 21);
            this.ddPlaylists.TabIndex = 3;
            this.ddPlaylists.SelectedIndexChanged += new System.EventHandler(this.ddPlaylists_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(232, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(48, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Close";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 19);
            this.label1.TabIndex = 7;
            this.label1.Text = "Playlists";
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemove.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Location = new System.Drawing.Point(34, 200);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(24, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "-";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddPL
            // 
            this.btnAddPL.BackColor = System.Drawing.Color.Transparent;
            this.btnAddPL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddPL.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddPL.ForeColor = System.Drawing.Color.White;
            this.btnAddPL.Location = new System.Drawing.Point(88, 200);
            this.btnAddPL.Name = "btnAddPL";
            this.btnAddPL.Size = new System.Drawing.Size(56, 23);
            this.btnAddPL.TabIndex = 5;
            this.btnAddPL.Text = "Add PL";
            this.btnAddPL.Click += new System.EventHandler(this.btnAddPL_Click);
            // 
            // btnRemPL
            // 
            this.btnRemPL.BackColor = System.Drawing.Color.Transparent;
            this.btnRemPL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemPL.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemPL.ForeColor = System.Drawing.Color.White;
            this.btnRemPL.Location = new System.Drawing.Point(146, 200);
            this.btnRemPL.Name = "btnRemPL";
            this.btnRemPL.Size = new System.Drawing.Size(56, 23);
            this.btnRemPL.TabIndex = 5;
            this.btnRemPL.Text = "Del PL";
            this.btnRemPL.Click += new System.EventHandler(this.button2_Click);
            // 
            // pnPL
            // 
            this.pnPL.Controls.Add(this.btnAddPL1);
            this.pnPL.Controls.Add(this.tbNewPL);
            this.pnPL.Controls.Add(this.label2);
            this.pnPL.Controls.Add(this.btnCancelPL);
            this.pnPL.Location = new System.Drawing.Point(8, 40);
            this.pnPL.Name = "pnPL";
            this.pnPL.Size = new System.Drawing.Size(272, 144);
            this.pnPL.TabIndex = 8;
            this.pnPL.Visible = false;
            // 
            // btnAddPL1
            // 
            this.btnAddPL1.BackColor = System.Drawing.Color.LightGray;
            this.btnAddPL1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddPL1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddPL1.ForeColor = System.Drawing.Color.Black;
            this.btnAddPL1.Location = new System.Drawing.Point(88, 80);
            this.btnAddPL1.Name = "btnAddPL1";
            this.btnAddPL1.TabIndex = 2;
            this.btnAddPL1.Text = "Add";
            this.btnAddPL1.Click += new System.EventHandler(this.btnAddPL1_Click);
            // 
            // tbNewPL
            // 
            this.tbNewPL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNewPL.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbNewPL.Location = new System.Drawing.Point(24, 48);
            this.tbNewPL.Name = "tbNewPL";
            this.tbNewPL.Size = new System.Drawing.Size(216, 21);
            this.tbNewPL.TabIndex = 1;
            this.tbNewPL.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(24, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name of Playlist to Add";
            // 
            // btnCancelPL
            // 
            this.btnCancelPL.BackColor = System.Drawing.Color.LightGray;
            this.btnCancelPL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancelPL.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelPL.ForeColor = System.Drawing.Color.Black;
            this.btnCancelPL.Location = new System.Drawing.Point(165, 80);
            this.btnCancelPL.Name = "btnCancelPL";
            this.btnCancelPL.TabIndex = 2;
            this.btnCancelPL.Text = "Cancel";
            this.btnCancelPL.Click += new System.EventHandler(this.btnCancelPL_Click);
            // 
            // Playlists
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 230);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddPL);
            this.Controls.Add(this.btnRemPL);
            this.Controls.Add(this.pnPL);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.ddPlaylists);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Playlists";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Playlists";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.pnPL.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Rebuilds the combo from the playlist collection and selects the entry whose name equals
        /// plNameDisplay, or the current playlist's name when that is null. With duplicate names
        /// the last match stays selected. Each SelectedIndex assignment raises
        /// SelectedIndexChanged, which refills the entry list. Any exception, such as selecting
        /// index 0 in an empty combo, is swallowed and leaves the combo as far as it got.
        /// </summary>
        private void PopulatePlaylists(string plNameDisplay)
        {
            try
            {
                string name = "";

                if (plNameDisplay == null)
                    name = player.currentPlaylist.name;
                else
                    name = plNameDisplay;

                //
                // clear the combo box for playlists
                //
                ddPlaylists.Items.Clear();
                
                //
                // loop through the playlists, add them to the combo, 
                // and get the index of the current playlist
                //
                for (int i = 0; i < this.player.playlistCollection.getAll().count; i++)
                {
                    this.ddPlaylists.Items.Add(player.playlistCollection.getAll().Item(i).name);
                    if (player.playlistCollection.getAll().Item(i).name == name)
                        ddPlaylists.SelectedIndex = i;
                }

                // No name matched, so the first playlist is chosen.
                if (ddPlaylists.SelectedIndex == -1)
                    ddPlaylists.SelectedIndex = 0;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the playlist at the combo's selected index, which relies on the combo holding the
        /// getAll() names in the same order. That order is how PopulatePlaylists fills it.
        /// </summary>
        private void PopulateMediaEntries()
        {
            //
            // clear old entries
            //
            this.lbItems.Items.Clear();

            try
            {
                //
                // add the current playlist's items
                //
                WMPLib.IWMPPlaylist mediaCollection = player.playlistCollection.getAll().Item(this.ddPlaylists.SelectedIndex);

                // The chosen sort is applied to the playlist before its items are read, so the
                // rows come out in that order.
                if (this.SortOrder != "")
                    mediaCollection.setItemInfo("SortAttribute", SortOrder);

                this.blnChange = false;
                
                string strDisp = "";
                for (int i = 0; i < mediaCollection.count; i++)
                {
                    strDisp = "" + mediaCollection[i].name;

                    if (DispInfo != "")
                        strDisp += " (" + mediaCollection[i].getItemInfo(DispInfo) + ")";

                    this.lbItems.Items.Add(strDisp);
                    // The row whose name equals the playing media's name is selected; the
                    // comparison uses names, not sources.
                    if (player.currentMedia != null && mediaCollection[i].name == player.currentMedia.name) // highlight the current song
                        lbItems.SelectedIndex = i;
                }
            }
            catch (Exception)
            {
            }

            this.blnChange = true;

        }

        #region BUttons
        private void lbItems_DoubleClick(object sender, EventArgs e)
        {
            //
            // play a song on double-click
            //
            try
            {
                WMPLib.IWMPPlaylist playlist = player.playlistCollection.getAll().Item(ddPlaylists.SelectedIndex);
                playlist.setItemInfo("SortAttribute", SortOrder);
                player.currentPlaylist = playlist;

                player.currentPlaylist.setItemInfo("SortAttribute", SortOrder);

                int index = 0;
                // The parenthesised suffix is stripped to get the bare name. For "Song (Artist)",
                // LastIndexOf gives 5 and Remove(5, 8) leaves "Song ", which Trim reduces to
                // "Song". The > 0 test keeps a leading "(".
                string nameclear = lbItems.SelectedItem.ToString();
                if (nameclear.LastIndexOf("(") > 0)
                    nameclear = nameclear.Remove(nameclear.LastIndexOf("("), nameclear.Length - nameclear.LastIndexOf("("));

                // Searches the now-current playlist for the bare name and advances the player once
                // for each entry that does not match. The loop stops at whichever is shorter, the
                // list box or the playlist. If nothing matches, index ends at that bound.
                for (index = 0; index < this.lbItems.Items.Count && index < playlist.count; index++)
                {
                    if (player.currentPlaylist[index].name.Trim() == nameclear.Trim())
                    {
                        break;
                    }
                    else
                    {
                        player.Ctlcontrols.next();
                    }
                }
                player.Ctlcontrols.playItem(player.currentPlaylist[index]);
            }
            catch (Exception)
            {
            }
        }



        private void btnAdd_Click(object sender, EventArgs e)
        {
            WMPLib.IWMPPlaylist PL;
            try
            {
                // If no playlist is selected (index -1) or the collection cannot be read, the
                // handler returns before the dialog opens.
                PL = (WMPLib.IWMPPlaylist)this.player.playlistCollection.getAll().Item(this.ddPlaylists.SelectedIndex);
            }
            catch (Exception)
            {
                return;
            }

            // Reset clears the previous filter and selection before multi-select is turned back
            // on. If the dialog is cancelled, FileNames is empty and only the refresh runs.
            openFileDialog1.Reset();
            openFileDialog1.Multiselect = true;
            openFileDialog1.Filter = "Media Files (All Media)|*.mp3; *.wav; *.mpg; *.mpeg; *.m1v; *.mp2; *.mpa; *.mpe; *.asf; *.avi; *.wma; *.wmx; *.wm; *.wmv|All files (*.*)|*.*";
            openFileDialog1.ShowDialog();
            string[] filenames = openFileDialog1.FileNames;

            foreach (string filename in filenames)
            {
                //
                // add different file types to the playlist
                //
                WMPLib.IWMPMedia m = this.player.newMedia(filename);
                //only append if file not in list already
                bool append = true;
                // Duplicates are detected by source path, ignoring case, so "C:\a.mp3" and
                // "c:\A.MP3" count as the same file and the second is not appended.
                for (int i = 0; i < PL.count; i++)
                    if (string.Equals(PL[i].sourceURL, filename, StringComparison.OrdinalIgnoreCase))
                    {
                        append = false;
                        break;
                    }
                if (append)
                    PL.appendItem(m);
            }
            // Passing the edited playlist's name keeps it selected after the combo is rebuilt.
            PopulatePlaylists(PL.name);
            PopulateMediaEntries();
        }

        private void ddPlaylists_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PopulateMediaEntries();
        }

        private void lbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // The lookup is by displayed name and takes the first match, so with two
                // same-named playlists the first one returned is the one edited.
                WMPLib.IWMPPlaylistArray list = this.player.playlistCollection.getByName(this.ddPlaylists.SelectedItem.ToString());
                WMPLib.IWMPPlaylist playlist = list.Item(0);

                playlist.setItemInfo("SortAttribute", SortOrder); 

                //
                // remove a song from the current playlist.
                //
                foreach (int n in lbItems.SelectedIndices)
                {
                    // Only the playlist changes inside the loop. The list box keeps its rows until
                    // the refill at the end, so each selected index n still points at its original
                    // text.
                    int i = 0;
                    for (i = 0; i < playlist.count; i++)
                    {
                        string nameclear = lbItems.Items[n].ToString();
                        if (nameclear.LastIndexOf("(") > 0)
                            nameclear = nameclear.Remove(nameclear.LastIndexOf("("), nameclear.Length - nameclear.LastIndexOf("("));
                        if (playlist[i].name.Trim() == nameclear.Trim())
                        {
                            WMPLib.IWMPMedia m = playlist[i];
                            playlist.removeItem(m);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs even after an exception, so the list shows whatever removals succeeded.
            this.PopulateMediaEntries();

        }

        private void button2_Click(object sender, EventArgs e)
        {
            //
            // remove a playlist
            //
            try
            {
                WMPLib.IWMPPlaylistArray list = this.player.playlistCollection.getByName(this.ddPlaylists.SelectedItem.ToString());
                if (list.count > 0)
                {
                    if (MessageBox.Show("Delete Playlist \"" + ddPlaylists.SelectedItem.ToString() + "\"?", "Confirm",
                                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        WMPLib.IWMPPlaylist playlist = list.Item(0);
                        this.player.playlistCollection.remove(playlist);

                        // The first combo name is captured before deletion so the refill can
                        // reselect it. If the deleted playlist was the first one, that name no
                        // longer matches anything and index 0 is chosen anyway.
                        string pWorkAround = this.ddPlaylists.Items[0].ToString();
                        this.ddPlaylists.Items.Remove(this.ddPlaylists.SelectedItem.ToString());
                        this.PopulatePlaylists(pWorkAround);
                        this.PopulateMediaEntries();
                    }
                }
                else
                    MessageBox.Show("Error: No playlist to delete.");
            }
            catch (Exception)
            {
            }
        }

        private void btnAddPL_Click(object sender, EventArgs e)
        {
            // The panel sits at the same location as the combo (8, 40) and covers the combo and
            // list while a name is typed.
            pnPL.Visible = true;
            pnPL.BringToFront();
        }

        private void btnAddPL1_Click(object sender, EventArgs e)
        {
            pnPL.Visible = false;
            pnPL.SendToBack();

            try
            {
                // The typed text is passed unchanged, even when empty. The box is cleared only if
                // creating, selecting and refilling all succeed.
                this.player.playlistCollection.newPlaylist(this.tbNewPL.Text);
                this.PopulatePlaylists(this.tbNewPL.Text);
                this.PopulateMediaEntries();
                this.tbNewPL.Text = "";
            }
            catch (Exception)
            {
            }
            
        }

        private void btnCancelPL_Click(object sender, EventArgs e)
        {
            pnPL.Visible = false;
            pnPL.SendToBack();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // One button acts as both pause and play, depending on the current play state.
                if (player.playState == WMPLib.WMPPlayState.wmppsPlaying)
                    player.Ctlcontrols.pause();
                else
                    player.Ctlcontrols.play();
            }
            catch (Exception)
            {
            }
        
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                //
                // stop playback
                //
                player.Ctlcontrols.stop();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// Each handler sets a sort attribute and its matching display attribute together, then
        /// refills the list so both take effect at once.
        /// </summary>
        private void cm_Title(Object sender, EventArgs args)
        {
            SortOrder = "Title"; DispInfo = "Author";
            PopulateMediaEntries();
        }

        private void cm_Album(Object sender, EventArgs args)
        {
            // Album sort shows the album title beside each name.
            SortOrder = "AlbumTitleSortOrder"; DispInfo = "WM/AlbumTitle";
            PopulateMediaEntries();
        }

        private void cm_Artist(Object sender, EventArgs args)
        {
            SortOrder = "AlbumArtistSortOrder"; DispInfo = "Author";
            PopulateMediaEntries();
        }

        private void cm_Genre(Object sender, EventArgs args)
        {
            // Genre sort shows the genre in parentheses after each name.
            SortOrder = "Genre"; DispInfo = "WM/Genre";
            PopulateMediaEntries();
        }
        #endregion
    }
}

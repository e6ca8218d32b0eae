/*
 * Shows the connected drive's parameters in a grid and lets the user edit working values, save
 * them to the drive, export the grid to PDF or XLS, and copy or compare settings between the
 * drive, a CSV file and the default column. SetData is the entry point: it binds the initial
 * ParameterTable through SetDataSource, which turns raw numbers into display text and then
 * snapshots the grid into _dtOrigin. That snapshot is what rejected edits fall back to, what the
 * compare and upload paths index by row, and what the copy-menu actions rebind before they start.
 * The group and code combo boxes and the search box query the service again and go back through
 * SetDataSource. Long jobs run on BackgroundWorkers that bracket their work with
 * ShowBlockingWaiting and reach controls through Invoke. An edited cell is marked by red
 * background with white text, and btnSave writes exactly the rows whose working-value cell has
 * white text.
 */
using NorsaVan.app.models;
using static NorsaVan.app.models.VFD_DataStructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.uicomponent;
using static vfd.app.models.ExportFileBase;


namespace vfd.app.views.pages
{
    public partial class frm140_ParameterOverview : frmBase
    {
        /// <summary>
        /// Keys of the dictionary handed to SetData: TYPE holds a ParameterType, KEYWORD holds a
        /// search keyword or null, and INITDATA holds a ParameterTable whose Data_Table and
        /// ShowColumn feed SetDataSource. bwPrepareData replaces the INITDATA entry with a fresh
        /// table.
        /// </summary>
        public const string TYPE = "TYPE";
        public const string KEYWORD = "KEYWORD";
        public const string INITDATA = "INITDATA";

        /// <summary>
        /// Grid column names looked up in resetRowColor. The constructor overwrites both with
        /// translated strings, so they only work if the service names its columns with the same
        /// translations.
        /// </summary>
        private string WORKINGVALUE = "Working value";
        private string NO = "No";

        //==========

        public static Dictionary<string, int> Hidden_Params_edit = new Dictionary<string, int>();

        //==========

        int _workingValueIdx = -1;
        /// <summary>
        /// Both indexes stay -1 until resetRowColor finds the named columns. CellClick and
        /// CellLeave skip their work while _workingValueIdx is -1, and btnSave reads both to find
        /// edited rows.
        /// </summary>
        int _idIdx = -1;

        /// <summary>
        /// Marks "no filter". It is the first entry of both combo lists and their default text, and
        /// _fillData treats it as "nothing chosen" for each box.
        /// </summary>
        private const string NOOPTION = "--";
        private ParameterType _curType;
        /// <summary>
        /// Both menus are built on the first hover over their button. After that, each hover
        /// toggles their visibility.
        /// </summary>
        private CustomMenu _cmMenu;
        private CustomMenu _copyMenu;
        private string _findKeyword = null;
        /// <summary>
        /// Becomes true when a working-value cell enters edit mode. While it is true,
        /// DataBindingComplete skips resetRowColor, so red edit marks are not painted over.
        /// DataSourceChanged and a successful save set it back to false.
        /// </summary>
        private bool _DataDirty = false;
        private Dictionary<string, object> _dicData = null;
        DataTable _dtDisplay = new DataTable();
        /// <summary>
        /// Maps each group name to its parameter codes. The NOOPTION key maps to a list holding
        /// only NOOPTION. SetData rebuilds the map, and tlcGroup_ClickResltEvent reads it to fill
        /// the code combo.
        /// </summary>
        Dictionary<string, List<string>> _dicGroupCodeMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// Kept as one delegate instance so the same handler can be attached and detached again.
        /// The workers detach it while they rebind the grid, and Leave detaches it for good until
        /// the next SetData.
        /// </summary>
        private EventHandler ehSearchTextChange;
        /// <summary>
        /// Snapshot of the grid as display text, taken after SetDataSource and replaced by the
        /// upload, write and hidden-row workers. Several methods index it with grid row numbers, so
        /// its rows are expected to line up with the grid rows.
        /// </summary>
        private DataTable _dtOrigin;
        /// <summary>
        /// Drive settings read in the constructor and again before a VFD file is written.
        /// bwUploadData compares a fresh read against this list item by item, then replaces it.
        /// </summary>
        private List<VFD_DataStructure.VFDParamList> _defaultVFDdata;
        /// <summary>
        /// Picks the mode GetVFDSetting is called with in bwUploadData, and whether the uploaded
        /// list is then written out with SetVFDFilePointSetting. bwUploadData resets it at the end.
        /// </summary>
        private bool cp_file;
        /// <summary>
        /// Path of the CSV chosen in the open dialog, or null if the dialog was cancelled. The
        /// write, compare and file-point paths all read it.
        /// </summary>
        private string _vfdFile;
        /// <summary>
        /// Taken from the U1-16 row in SetData. It is printed in exports, and a value above 1.02 is
        /// one of the conditions that shows the write item in the copy menu.
        /// </summary>
        double _fwVersion;
        /// <summary>
        /// Working value read at a fixed address in SetData. Exports print it after the firmware
        /// version.
        /// </summary>
        double _datecode;

        /// <summary>
        /// True while the H1/H2 rows added by bwPrepareHiddenData are in the grid. lblTitle_Click
        /// uses it so that each keyword acts only in the matching state.
        /// </summary>
        bool _hiddenparameter;

        /// <summary>
        /// Grid row indexes that bwCompareFile paints as differing. bwUploadData declares a local
        /// list with the same name and does not use this field.
        /// </summary>
        List<int> cell_idx = new List<int>();
        /// <summary>
        /// Parameter codes allowed to be edited in the plain overview, each paired with its load
        /// order. Only the keys are read: CellClick checks whether a row's code is in the list.
        /// </summary>
        Dictionary<string, int> edit_params = new Dictionary<string, int>();

        /// <summary>
        /// Builds the controls, wires the combo events, styles the grid header and grid lines, and
        /// reads the drive's current settings as the first baseline for later upload comparisons.
        /// </summary>
        public frm140_ParameterOverview()
        {
            InitializeComponent();

            // Creating the delegate once lets SetData, Leave and the workers attach and detach the
            // identical handler.
            ehSearchTextChange = new EventHandler(txtSearch_TextChanged);

            dgvData.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0xFF, 98, 131, 106);
            dgvData.EnableHeadersVisualStyles = false;
            dgvData.GridColor = Color.FromArgb(0xFF, 175, 203, 193);
            // Halves the default row-header width to leave more room for data columns.
            dgvData.RowHeadersWidth = dgvData.RowHeadersWidth / 2;

            tlcGroup.ClickResltEvent += tlcGroup_ClickResltEvent;
            tlcGroupCode.ClickResltEvent += tlcGroupCode_ClickResltEvent;

            // These translated strings become the column names that resetRowColor and
            // CellValueChanged look up, so they must equal the names the service gives the
            // columns.
            WORKINGVALUE = pmMgr.GetTranslateString("frm060_Table_Column_WorkingValue");
            NO = pmMgr.GetTranslateString("frm060_Table_Column_Parameter");

            // An empty code-to-row map is passed here. The upload and compare workers pass maps
            // built from _dtOrigin.
            Dictionary<string, int> no_use = new Dictionary<string, int>();
            cp_file = false;

            // Every GetVFDSetting and file call in this page is wrapped in its own Unique_connect
            // and Unique_close pair.
            VFDAPIService.GetInst().Unique_connect();
            _defaultVFDdata = VFDAPIService.GetInst().GetVFDSetting(false, no_use);
            VFDAPIService.GetInst().Unique_close();

            lblMessage.Text= "";
        }

        /// <summary>
        /// Re-queries the grid from the two combo boxes. A chosen code takes priority over a chosen
        /// group. With both at NOOPTION, the full list is reloaded on bwPrepareData. Any exception,
        /// including starting the worker while it is already busy, is caught and ignored, and the
        /// grid is left as it was.
        /// </summary>
        private void _fillData()
        {
            try
            {
                if (NOOPTION != tlcGroupCode.TextContent)
                {
                    // Filters by the single parameter code. The columns to show are still taken
                    // from the INITDATA table given to SetData.
                    SetDataSource(VFDAPIService.GetInst().SearchParameterCodes(_curType, tlcGroupCode.TextContent), (_dicData[INITDATA] as ParameterTable).ShowColumn);
                    return;
                }

                if (NOOPTION != tlcGroup.TextContent)
                {
                    SetDataSource(VFDAPIService.GetInst().SearchParameterGroups(_curType, tlcGroup.TextContent), (_dicData[INITDATA] as ParameterTable).ShowColumn);
                    return;
                }

                bwPrepareData.RunWorkerAsync();
            }
            catch { }
        }

        /// <summary>
        /// The combo reports its choice as a list, and the first element is the chosen code.
        /// Setting TextContent before _fillData matters because _fillData reads the text, not the
        /// list.
        /// </summary>
        private void tlcGroupCode_ClickResltEvent(List<string> i_lResult)
        {
            tlcGroupCode.TextContent = i_lResult[0];
            _fillData();
        }

        /// <summary>
        /// A result with two entries carries a group and a code picked in one action. A result with
        /// one entry carries only a group. For example, ["--"] resets both boxes and leaves only
        /// NOOPTION in the code list. A single group G fills the code list with "--" plus G's codes
        /// and sets the code box to "--", so _fillData filters by group.
        /// </summary>
        private void tlcGroup_ClickResltEvent(List<string> i_lResult)
        {
            if (1 < i_lResult.Count)
            {
                if (NOOPTION != i_lResult[0])
                {
                    List<string> ls = new List<string>() { NOOPTION };
                    // The lookup expects the group name to be a key built by SetData from
                    // GetParameterGroups. A name missing from the map would throw here.
                    ls.AddRange(_dicGroupCodeMap[i_lResult[0]]);
                    tlcGroupCode.SetData(ls);
                }

                tlcGroup.TextContent = i_lResult[0];
                tlcGroupCode.TextContent = i_lResult[1];
            }
            else
            {
                if (NOOPTION == i_lResult[0])
                {
                    List<string> ls = new List<string>() { NOOPTION };

                    tlcGroupCode.SetData(ls);
                    tlcGroup.TextContent = NOOPTION;
                    tlcGroupCode.TextContent = NOOPTION;
                }

                else
                {
                    List<string> ls = new List<string>() { NOOPTION };
                    ls.AddRange(_dicGroupCodeMap[i_lResult[0]]);
                    tlcGroupCode.SetData(ls);
                    tlcGroup.TextContent = i_lResult[0];
                    tlcGroupCode.TextContent = NOOPTION;
                }
            }
            
            _fillData();
        }

        /// <summary>
        /// Rewrites raw values in dt into display text before binding, then snapshots the result
        /// into _dtOrigin. Columns 3 and 5 are the two values that comp_defaultValue compares, and
        /// column 1 holds the parameter code. The table passed in is changed in place.
        /// </summary>
        protected void SetDataSource(DataTable dt, List<string> ShowColumn)
        {

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A2 values pack a group index and a number as index * 128 + number. For example,
                // 300 gives 300 / 128 = 2 and 300 % 128 = 44, shown as Parameter_encode[2] +
                // ".44". If the index is not in Parameter_encode, the number stays as it is. Codes
                // shorter than two characters would throw in Substring.
                if (dt.Rows[i][1].ToString().Substring(0, 2).Equals("A2"))
                {
                    int org_value = Convert.ToInt32(dt.Rows[i][3].ToString());
                    int number = org_value % 128;
                    int group = org_value / 128;
                    if (VFD_GlobalValue.Parameter_encode.ContainsKey(group))
                    {
                        dt.Rows[i][3] = VFD_GlobalValue.Parameter_encode[group] + "." + number.ToString("D2");
                    }

                    org_value = Convert.ToInt32(dt.Rows[i][5].ToString());
                    number = org_value % 128;
                    group = org_value / 128;
                    if (VFD_GlobalValue.Parameter_encode.ContainsKey(group))
                    {
                        dt.Rows[i][5] = VFD_GlobalValue.Parameter_encode[group] + "." + number.ToString("D2");
                    }
                         
                }

                // For fault codes with a nonzero value, the text before the first "(" of the fault
                // message is appended. A message "Text (x)" turns value 5 into "5(Text )". After
                // this, column 3 is no longer a plain number.
                if (VFD_GlobalValue.Fault_Params_list.ContainsKey(dt.Rows[i][1].ToString()) && Convert.ToInt32(dt.Rows[i][3].ToString()) != 0)
                {
                    string warnmessage;
                    string[] broke_warn;

                    warnmessage = VFDAPIService.GetInst().getFaultMessage(Convert.ToInt32(dt.Rows[i][3].ToString()));
                    broke_warn = warnmessage.Split(new String[] { "(" }, StringSplitOptions.RemoveEmptyEntries);

                    string change_wrongvalue = dt.Rows[i][3].ToString() + "(" + broke_warn[0] + ")";

                    dt.Rows[i][3] = change_wrongvalue;
                }
                // Warning codes get their whole warning message appended in parentheses, unlike
                // faults, which keep only the first part.
                if (VFD_GlobalValue.Warning_Params_list.ContainsKey(dt.Rows[i][1].ToString()) && Convert.ToInt32(dt.Rows[i][3].ToString()) != 0)
                {
                    string warnmessage;

                    warnmessage = VFDAPIService.GetInst().getWarningMessage(Convert.ToInt32(dt.Rows[i][3].ToString()));

                    string change_wrongvalue = dt.Rows[i][3].ToString() + "(" + warnmessage + ")";

                    dt.Rows[i][3] = change_wrongvalue;
                }
                // d1-01 is shown by its param_value_list key rather than its stored value.
                // CellValueChanged and btnSave map a typed key back to the value. If several keys
                // share one value, FirstOrDefault shows the first of them.
                if (dt.Rows[i][1].ToString().Equals("d1-01"))
                {
                    if (VFD_GlobalValue.param_value_list.ContainsValue(dt.Rows[i][3].ToString()))
                    {
                        string key = VFD_GlobalValue.param_value_list.FirstOrDefault(x => x.Value == dt.Rows[i][3].ToString()).Key;
                        dt.Rows[i][3] = key;
                    }
                    if (VFD_GlobalValue.param_value_list.ContainsValue(dt.Rows[i][5].ToString()))
                    {
                        string key = VFD_GlobalValue.param_value_list.FirstOrDefault(x => x.Value == dt.Rows[i][5].ToString()).Key;
                        dt.Rows[i][5] = key;
                    }
                }
            }
            // Binding raises DataSourceChanged, which clears _DataDirty, so the following
            // DataBindingComplete stripes the rows again and removes any red marks.
            dgvData.DataSource = dt;
            dgvData.Columns[2].Width = 230;
            // The snapshot is taken after the rewrite, so _dtOrigin holds the same display text
            // the user sees. CellValueChanged restores rejected input from it.
            _dtOrigin = GetContentAsDataTable(false);
        }
        private void dgvData_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (!_DataDirty) resetRowColor();
        }

        /// <summary>
        /// Caches the working-value and code column indexes, then paints alternating white and
        /// light-green rows with black text. Every cell is repainted, which erases the red edit
        /// marks and the compare highlights.
        /// </summary>
        protected void resetRowColor()
        {
            // reset highlight row
            Color cWhite = Color.White;
            Color cGreen = Color.FromArgb(0xFF, 226, 237, 193);

            Color cRowColor = cWhite;
            int idx = 0;
            if (0 < dgvData.Columns.Count)
            {
                _workingValueIdx = dgvData.Columns[WORKINGVALUE].Index;
                _idIdx = dgvData.Columns[NO].Index;
            }

            foreach (DataGridViewRow r in dgvData.Rows)
            {
                // Even rows, counted from 0, are white and odd rows are green. For example, row 3
                // is green.
                cRowColor = (0 == idx % 2) ? cWhite : cGreen;
                foreach (DataGridViewCell c in r.Cells)
                {
                    c.Style.BackColor = cRowColor;
                    c.Style.ForeColor = Color.Black;
                }
                ++idx;
            }
        }

        private void dgvData_DataSourceChanged(object sender, EventArgs e)
        {
            _DataDirty = false;
        }

        /// <summary>
        /// Only non-empty text starts a query. The result replaces the grid through SetDataSource,
        /// which also replaces _dtOrigin. IsLeaving stops searches caused by text changes while the
        /// page is going away.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (IsLeaving) return;

            string sKeyword = txtSearch.Text;
            if (!string.IsNullOrEmpty(sKeyword))
            {
                SetDataSource(VFDAPIService.GetInst().SearchParameter(_curType, sKeyword), (_dicData[INITDATA] as ParameterTable).ShowColumn);
            }
        }

        /// <summary>
        /// Editing is refused only for the AutoTune type. The result hides btnSave in SetData and
        /// blocks edits in CellClick.
        /// </summary>
        protected bool supportEdit()
        {
            bool bRet = true;

            ParameterType eType = (ParameterType)_dicData[TYPE];
            if (ParameterType.AutoTune == eType)
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Prepares the page for one parameter view. It clears the combos, reads the type and
        /// keyword, sets the buttons and title, binds INITDATA, reads the firmware version from the
        /// new snapshot, builds the group map, attaches the search handler, and loads the editable
        /// and hidden code lists. SetDataSource must run before the U1-16 scan, because that scan
        /// reads _dtOrigin.
        /// </summary>
        public override void SetData(Dictionary<string, object> i_dicData)
        {
            if (null != _dicGroupCodeMap)
            {
                _dicGroupCodeMap.Clear();
            }

            tlcGroup.Clear();
            tlcGroupCode.Clear();


            _dicData = i_dicData;
            _curType = (ParameterType)_dicData[TYPE];
            if (_dicData.Keys.Contains(KEYWORD))
            {
                // A KEYWORD entry that holds null clears _findKeyword. Any other value is stored
                // as text.
                _findKeyword = (null == _dicData[KEYWORD]) ? null : _dicData[KEYWORD].ToString();
            }

            // Save is visible only for editable types and always starts disabled. CellValueChanged
            // enables it after the first accepted change.
            bool bTypeOfEdit = supportEdit();
            btnSave.Visible = bTypeOfEdit;
            btnSave.Enabled = false;

            // The copy and compare button is shown only in the default branch below, when no
            // keyword was given.
            btnDuplicate.Visible = false;
            btnDuplicate.Enabled = false;

            switch (_curType)
            {
                case ParameterType.ReadAll:
                    {
                        lblTitle.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_title_readall");
                        break;
                    }

                case ParameterType.Modify:
                    {
                        lblTitle.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_title_modify");
                        break;
                    }

                case ParameterType.AutoTune:
                    {
                        lblTitle.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_title_autotune");
                        break;
                    }


                // Covers every type other than ReadAll, Modify and AutoTune. A null keyword means
                // the plain overview, and a keyword means a find result.
                default:
                    {
                        if (null == _dicData[KEYWORD])
                        {
                            lblTitle.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_title");
                            btnDuplicate.Visible = true;
                            btnDuplicate.Enabled = true;
                        }
                        else
                        {
                            lblTitle.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_title_find");
                        }
                        break;
                    }
            }

            SetDataSource((_dicData[INITDATA] as ParameterTable).Data_Table, (_dicData[INITDATA] as ParameterTable).ShowColumn);

            // Scans every row, and the last U1-16 row wins. Column 3 must parse as a double. If no
            // such row exists, _fwVersion keeps its previous value, which is 0 on the first call.
            for (int i = 0; i < _dtOrigin.Rows.Count; i++)
            {
                if (_dtOrigin.Rows[i][1].ToString().Equals("U1-16"))
                    _fwVersion = Convert.ToDouble(_dtOrigin.Rows[i][3].ToString());
            }

            _datecode = VFDAPIService.GetInst().getWorkingValue(8930);

            // NOOPTION goes first so it heads the group list. Dictionary.Add requires the group
            // names from the service to be distinct, and to differ from NOOPTION.
            List<string> lDefaultList = new List<string>() { NOOPTION };
            lDefaultList.AddRange(VFDAPIService.GetInst().GetParameterGroups(_curType).ToArray());
            foreach (string sKey in lDefaultList)
            {
                _dicGroupCodeMap.Add(sKey, new List<string>());
                if (NOOPTION != sKey)
                {
                    List<string> lCodeOfGroups = VFDAPIService.GetInst().GetParameterCodes(_curType, sKey);
                    _dicGroupCodeMap[sKey].AddRange(lCodeOfGroups);
                }
                else
                {
                    _dicGroupCodeMap[sKey].Add(NOOPTION);
                }
            }
            // tlcGroup receives the whole map. The code combo is filled only when a group is
            // chosen.
            tlcGroup.SetData(_dicGroupCodeMap);
            tlcGroup.TextContent = NOOPTION;
            tlcGroupCode.TextContent = NOOPTION;

            // Attached here and removed in Leave, so searches run only while the page is in use.
            txtSearch.TextChanged += ehSearchTextChange;

            // checking edit parameter
            if (_curType == ParameterType.OverView && _dicData[KEYWORD] == null)
            {
                // Loaded only for the plain overview. Each code gets a running index, but only its
                // presence is used. Add throws if the service returns the same code twice.
                DataTable dt_group_list = VFDAPIService.GetInst().GetEditParameterList();
                int count_num = 0;
                edit_params.Clear();
                foreach (DataRow idx in dt_group_list.Rows)
                {
                    edit_params.Add(Convert.ToString(idx["parameter_group_code"]), count_num++);
                }
            }

            // get hidden parameter(H1-xx, H2-xx)
            DataTable dt_hidden = VFDAPIService.GetInst().getHiddenParameters();
            // This dictionary is static, so every instance of the page shares one list, and each
            // SetData reloads it. The stored value is always 1: membership alone makes a code
            // editable and lets it skip value checks.
            Hidden_Params_edit.Clear();
            int loop = 0;
            foreach (DataRow hidx in dt_hidden.Rows)
            {
                Hidden_Params_edit.Add(Convert.ToString(hidx["parameter_group_code"]), 1);
                loop++;
            }
        }

        /// <summary>
        /// Detaching the handler and setting IsLeaving keeps text changes made while the page is
        /// switched out from starting a search. Enter resets IsLeaving.
        /// </summary>
        private void frm140_ParameterOverview_Leave(object sender, EventArgs e)
        {
            txtSearch.TextChanged -= ehSearchTextChange;

            _findKeyword = null;
            IsLeaving = true;
        }

        /// <summary>
        /// The grid's EditMode is EditProgrammatically, so a cell is edited only when this handler
        /// calls BeginEdit. That happens only for the working-value column of a data row on an
        /// editable type.
        /// </summary>
        private void dgvData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            bool enableEdit = true;

            if (-1 != _workingValueIdx && 0 <= e.RowIndex && _workingValueIdx == e.ColumnIndex && supportEdit())
            {
                // Restricted mode applies in the plain overview when an editable list was loaded.
                // A code outside edit_params can then be edited only if it is a hidden code. The
                // code is read from _dtOrigin at the grid's row index, which relies on the two
                // staying aligned.
                if(_curType == ParameterType.OverView && _dicData[KEYWORD] == null && edit_params.Count > 0)     // if edit condition, we can edit parameters only edit parameter
                {
                    if(!edit_params.ContainsKey(_dtOrigin.Rows[e.RowIndex][1].ToString()))
                    {
                        if (Hidden_Params_edit.ContainsKey(_dtOrigin.Rows[e.RowIndex][1].ToString()))
                        {
                            enableEdit = true;
                        }
                        else
                        {
                            enableEdit = false;
                        }
                    }
                }

                if(enableEdit)
                {
                    // Set before editing starts, so a rebind during the edit does not repaint the
                    // cell colours.
                    _DataDirty = true;
                    DataGridViewCell cell = dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    // The cell is writable only for this edit. CellLeave makes it read-only again,
                    // so each later edit has to come through here.
                    cell.ReadOnly = false;
                    dgvData.CurrentCell = cell;
                    // The true argument selects the cell's existing text, so typing replaces it.
                    dgvData.BeginEdit(true);
                }
            }
        }

        /// <summary>
        /// When focus leaves a working-value cell, it goes back to read-only. This applies to any
        /// row, whether or not it was being edited.
        /// </summary>
        private void dgvData_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (-1 != _workingValueIdx && 0 <= e.RowIndex && _workingValueIdx == e.ColumnIndex)
            {
                DataGridViewCell cell = dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex];
                cell.ReadOnly = true;
                dgvData.CurrentCell = cell;
                dgvData.BeginEdit(false);
            }
        }

        /// <summary>
        /// Checks a typed working value and marks the cell. Accepted input turns the cell and its
        /// info column red with white text and enables Save. Rejected input puts back the colours
        /// of the code cell and the _dtOrigin value. A2 text is turned back into its packed number
        /// first, and d1-01 letters are mapped to values.
        /// </summary>
        private void dgvData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            bool checkworkingvalue = false;
            bool org_param_mapped_correct = false;
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // This handler writes into ColumnIndex + 1, which is column 4 for the working
                // value. That write raises this event again, and returning here stops the second
                // pass.
                if (e.ColumnIndex == 4) return;                  //we hidden function description column

                string No = dgvData.Rows[e.RowIndex].Cells[NO].Value.ToString();
                string value = dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                // The literal text "NULL" is ignored: the cell keeps it, with no colour or check.
                if ("NULL" != value)
                {
                    // Hidden codes skip both the A2 conversion and the service's value check, and
                    // they are accepted as typed.
                    if(!Hidden_Params_edit.ContainsKey(No))
                    {
                        // Applies to A2-nn codes with nn below 32 when the input has five
                        // characters, in the form "GG.NN". GG is matched without regard to case
                        // against Parameter_encode values. For example, a key 2 whose value
                        // matches GG, with NN = 44, gives 2 * 128 + 44 = 300. If GG matches
                        // nothing, the handler returns and the text stays uncoloured. Input of any
                        // other length is checked as a plain number.
                        if (No.Substring(0, 2).Equals("A2") && (Convert.ToInt32(No.Substring(3, 2)) < 32) && value.Length == 5)
                        {
                            string g_index = value.Substring(0, 2);
                            int p_index = Convert.ToInt32(value.Substring(3, 2));
                            int calc_value;
                            foreach (KeyValuePair<int, string> drv in VFD_GlobalValue.Parameter_encode)
                            {
                                if (drv.Value.ToUpper() == g_index.ToUpper())
                                {
                                    org_param_mapped_correct = true;
                                    calc_value = drv.Key * 128 + p_index;
                                    value = calc_value.ToString();
                                    break;
                                }
                            }
                            if (!org_param_mapped_correct)      return;
                        }

                        // CheckWorkingValue validates the code and value against the drive's
                        // rules, and IsWorkingValueCheckOK turns its result into accept or reject.
                        if (GetVFDService().IsWorkingValueCheckOK(GetVFDService().CheckWorkingValue(No, value)))
                        {
                            checkworkingvalue = true;
                        }
                    }
                    else checkworkingvalue = true;
                    
                    if (checkworkingvalue)
                    {
                        if (No == "d1-01")
                        {
                            // A single letter from A to F is replaced by its param_value_list
                            // value before marking, mirroring the key display that SetDataSource
                            // uses.
                            bool bIsNumber = Regex.IsMatch(value, @"^[A-Fa-f]{1}$");
                            if (bIsNumber)
                            {
                                if (VFD_GlobalValue.param_value_list.ContainsKey(value.ToUpper()))
                                {
                                    string newvalue = VFD_GlobalValue.param_value_list[value.ToUpper()];
                                    value = newvalue;
                                }
                            }
                        }
                        // White text is the only marker btnSave looks for, so the colour must be
                        // set on every accepted change.
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Red;
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.White;
                        if(!Hidden_Params_edit.ContainsKey(No))
                        {
                            if (No == "d1-01")
                            {
                                if (VFD_GlobalValue.param_value_list.ContainsValue(value.ToUpper()))
                                {
                                    // The information text is split on ':' and line breaks. Entry
                                    // value * 2 + 1 is the part after the colon on line number
                                    // value. For value 2, index 5 is read, which is the text of
                                    // the third line.
                                    string nameAndvalue = GetVFDService().ChangValueInformation(No, value);
                                    string[] writeinfo = nameAndvalue.Split(new String[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                    dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Value = writeinfo[Convert.ToInt32(value) * 2 + 1];
                                }
                                else
                                {
                                    dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Value = GetVFDService().ChangValueInformation(No, value);
                                }
                            }
                            else
                            {
                                dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Value = GetVFDService().ChangValueInformation(No, value);
                            }
                        }
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Style.BackColor = Color.Red;
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Style.ForeColor = Color.White;
                        btnSave.Enabled = true;
                    }
                    else
                    {
                        // The original value comes from _dtOrigin at the same row and column.
                        // Writing it back raises this event again with that value.
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dgvData.Rows[e.RowIndex].Cells[NO].Style.BackColor;
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = dgvData.Rows[e.RowIndex].Cells[NO].Style.ForeColor;
                        dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = _dtOrigin.Rows[e.RowIndex][e.ColumnIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Collects every row whose working-value cell has white text and sends the list to the
        /// service. The compare and upload highlights also paint some working-value cells with
        /// white text, and those rows are collected as well. Only the exact reply "Success" counts
        /// as saved. Any other reply shows a modal with only OK, which closes itself.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int org_value = 0;
            List<ParameterCell> writeValue = new List<ParameterCell>();
            foreach (DataGridViewRow r in dgvData.Rows)
            {
                if (r.Cells[_workingValueIdx].Style.ForeColor == Color.White)
                {
                    // The same A2 rule as in CellValueChanged applies here. Red cells for A2 codes
                    // below 32 that hold "GG.NN" text are packed back into group * 128 + number
                    // before writing; a plain number is written as it is.
                    if (r.Cells[_idIdx].Value.ToString().Substring(0, 2).Equals("A2") && (Convert.ToInt32(r.Cells[_idIdx].Value.ToString().Substring(3, 2)) < 32)
                        && r.Cells[_workingValueIdx].Value.ToString().Length == 5)
                    {
                        string g_index = r.Cells[_workingValueIdx].Value.ToString().Substring(0, 2);
                        int p_index = Convert.ToInt32(r.Cells[_workingValueIdx].Value.ToString().Substring(3, 2));
                        foreach (KeyValuePair<int, string> drv in VFD_GlobalValue.Parameter_encode)
                        {
                            if (drv.Value.ToUpper() == g_index.ToUpper())
                            {
                                org_value = drv.Key * 128 + p_index;
                                break;
                            }
                        }
                        writeValue.Add(new ParameterCell(r.Cells[_idIdx].Value.ToString(), org_value.ToString()));
                    }
                    else
                    {
                        writeValue.Add(new ParameterCell(r.Cells[_idIdx].Value.ToString(), r.Cells[_workingValueIdx].Value.ToString()));
                    }
                }
            }

            // Rows still showing a d1-01 letter key are mapped back to the stored value, because
            // the grid displays keys rather than values.
            for (int i = 0; i < writeValue.Count; i++)
            {
                if (writeValue[i].No == "d1-01")
                {
                    if (VFD_GlobalValue.param_value_list.ContainsKey(writeValue[i].Working_value.ToUpper()))
                    {
                        string newvalue = VFD_GlobalValue.param_value_list[writeValue[i].Working_value.ToUpper()];
                        writeValue[i].Working_value = newvalue;
                    }
                }
            }

            string rtn = VFDAPIService.GetInst().SaveParameter(writeValue);
            if ("Success" == rtn)
            {
                // After a save, the snapshot is taken from the grid as it stands now. The red
                // marks stay until the grid is rebound, but Save is disabled again.
                _DataDirty = false;
                btnSave.Enabled = false;
                _dtOrigin = GetContentAsDataTable(false);
            }
            else
            {
                ConfirmMessageBox cmb = pmMgr.GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;
                cmb.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
                {
                    pmMgr.CloseModel(i_inst);
                };
                cmb.Message = pmMgr.GetTranslateString("common_WritingParametersFailed");
                cmb.Title = pmMgr.GetTranslateString("frm010_Main_ExitTitle_text");
                cmb.ShowButton(ConfirmMessageBox.ButtonType.BT_Cancel, false);
                cmb.EnableButton(ConfirmMessageBox.ButtonType.BT_OK, true);
                pmMgr.DoModel(cmb);
            }
        }

        /// <summary>
        /// Returning to the auto-tune page happens only while a virtual comport exists. Otherwise
        /// the click does nothing, and IsLeaving still stays true.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.IsLeaving = true;
            if (this.PreviousPage.Equals("frm050_AutoTune"))
            {
                if (pmMgr.HasVirtualComport())
                    this.pmMgr.ShowPage(this.PreviousPage, null);
            }
            else
                this.pmMgr.ShowPage(this.PreviousPage, null);
        }

        private void btnExport_MouseHover(object sender, EventArgs e)
        {
            initMenu();
        }

        /// <summary>
        /// Builds the PDF and XLS menu on the first hover, below btnExport. Later hovers toggle its
        /// visibility. SetChildIndex 0 puts it at the front, so it draws over the grid.
        /// </summary>
        protected void initMenu()
        {
            if (null == _cmMenu)
            {
                _cmMenu = new CustomMenu(null);

                // add export pdf menu
                CustomMenu.CustomMenuItem pdfMI = new CustomMenu.CustomMenuItem(_cmMenu);
                pdfMI.Name = "btnPDF";
                pmMgr.MakeupUserControl(pdfMI, this);
                _cmMenu.AddMenuItem(pdfMI);
                pdfMI.MouseClick += ibPDF_MouseClick;

                // add export xls menu
                CustomMenu.CustomMenuItem xlsMI = new CustomMenu.CustomMenuItem(_cmMenu);
                xlsMI.Name = "btnXLS";
                pmMgr.MakeupUserControl(xlsMI, this);
                xlsMI.MouseClick += ibXLS_MouseClick;
                _cmMenu.AddMenuItem(xlsMI);

                _cmMenu.Location = new Point(btnExport.Location.X, btnExport.Location.Y + btnExport.Height);
                this.Controls.Add(_cmMenu);
                this.Controls.SetChildIndex(_cmMenu, 0);
                _cmMenu.Visible = true;
            }
            else
            {
                _cmMenu.Visible = !_cmMenu.Visible;
            }
        }

        private void ibXLS_MouseClick(object sender, MouseEventArgs e)
        {
            export(ExportFileBase.EType.ET_XLS);
        }

        private void ibPDF_MouseClick(object sender, MouseEventArgs e)
        {
            export(ExportFileBase.EType.ET_PFD);
        }

        /// <summary>
        /// Hands the chosen export type to bwExport, whose DoWork reads it once at its start.
        /// </summary>
        private EType _exportType;
        /// <summary>
        /// Hides the menu before starting the worker. Starting while an export is already running
        /// throws, because the worker is busy.
        /// </summary>
        private void export(ExportFileBase.EType i_eType)
        {
            _cmMenu.ForceHide();
            _exportType = i_eType;
            bwExport.RunWorkerAsync();
        }

        /// <summary>
        /// Copies the grid into a new table, using the same column names and captions, and keeps
        /// only rows whose column-1 text is made of letters, digits and hyphens only. Blank or
        /// spaced codes are dropped, so the result can have fewer rows than the grid. It returns
        /// null when there are no usable columns or when any exception occurs.
        /// </summary>
        public DataTable GetContentAsDataTable(bool IgnoreHideColumns = false)
        {
            try
            {
                if (0 == dgvData.ColumnCount)
                    return null;

                DataTable dtRet = new DataTable();

                foreach (DataGridViewColumn col in dgvData.Columns)
                {
                    if ((IgnoreHideColumns) && (!col.Visible))
                        continue;
                    if (string.Empty == col.Name)
                        continue;

                    // Column types follow the grid column's ValueType, so values copy across
                    // without conversion.
                    dtRet.Columns.Add(col.Name, col.ValueType);
                    dtRet.Columns[col.Name].Caption = col.HeaderText;
                }

                if (0 == dtRet.Columns.Count)
                    return null;

                foreach (DataGridViewRow row in dgvData.Rows)
                {
                    DataRow drNewRow = dtRet.NewRow();

                    foreach (DataColumn col in dtRet.Columns)
                    {
                        drNewRow[col.ColumnName] = row.Cells[col.ColumnName].Value;
                    }

                    if ( Regex.IsMatch(drNewRow[1].ToString(), @"^[A-Za-z0-9-]{1,}$"))
                    { 
                        dtRet.Rows.Add(drNewRow);
                    }
                }

                return dtRet;
            }
            catch
            {
                return null;
            }

        }

        private void btnExport_MouseLeave(object sender, EventArgs e)
        {
            if (null != _cmMenu)
                _cmMenu.ShouldShow();
        }

        private void frm140_ParameterOverview_Enter(object sender, EventArgs e)
        {
            IsLeaving = false;
        }

        /// <summary>
        /// Runs off the UI thread. Only the service call happens here, and the handler detach, the
        /// waiting overlay and the rebinding go through Invoke. The search handler stays detached
        /// until the new table is bound.
        /// </summary>
        private void bwPrepareData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string sKeyword = (null == _dicData[KEYWORD]) ? null : _dicData[KEYWORD].ToString();
            Invoke(new MethodInvoker(() =>
            {
                txtSearch.TextChanged -= ehSearchTextChange;
                pmMgr.ShowBlockingWaiting(true);
            }));

            // Replacing INITDATA means later filters and searches take their ShowColumn from this
            // fresh table.
            _dicData[INITDATA] = VFDAPIService.GetInst().GetParameter((ParameterType)_dicData[TYPE], sKeyword);

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);

                SetDataSource((_dicData[INITDATA] as ParameterTable).Data_Table, (_dicData[INITDATA] as ParameterTable).ShowColumn);
                txtSearch.TextChanged += ehSearchTextChange;
            }));
        }

        /// <summary>
        /// Builds a file in the output folder, named Parameter_ followed by the current time as
        /// yyyyMMdd_HHmmss, with the translated names of five columns as both display and column
        /// names. It then opens the folder in Explorer. The Software field is the firmware version
        /// and the date code joined by a space.
        /// </summary>
        private void bwExport_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Invoke(new MethodInvoker(() =>
            {
                txtSearch.TextChanged -= ehSearchTextChange;
                pmMgr.ShowBlockingWaiting(true);
            }));

            EType eType = _exportType;

            List<ExportParameterConfig.HeaderColumn> lHeaderColumns = new List<ExportParameterConfig.HeaderColumn>() {
                new ExportParameterConfig.HeaderColumn() { DisplayName = pmMgr.GetTranslateString("frm060_Table_Column_Group"), ColumnName = pmMgr.GetTranslateString("frm060_Table_Column_Group") },
                new ExportParameterConfig.HeaderColumn() { DisplayName = pmMgr.GetTranslateString("frm060_Table_Column_Parameter"), ColumnName = pmMgr.GetTranslateString("frm060_Table_Column_Parameter") },
                new ExportParameterConfig.HeaderColumn() { DisplayName = pmMgr.GetTranslateString("frm060_Table_Column_Description"), ColumnName = pmMgr.GetTranslateString("frm060_Table_Column_Description") },
                new ExportParameterConfig.HeaderColumn() { DisplayName = pmMgr.GetTranslateString("frm060_Table_Column_WorkingValue"), ColumnName = pmMgr.GetTranslateString("frm060_Table_Column_WorkingValue") },
                new ExportParameterConfig.HeaderColumn() { DisplayName = pmMgr.GetTranslateString("frm060_Table_Column_Default"), ColumnName = pmMgr.GetTranslateString("frm060_Table_Column_Default") },
            };

            // Other export types write no file, but the folder is still opened.
            if (EType.ET_PFD == eType)
            {
                ExportParameterConfig epcExportConfig = new ExportParameterConfig()
                {
                    DriveType = GetVFDService().GetVFDType(),
                    Model = GetVFDService().GetVFDModel(),
                    Software = _fwVersion.ToString() + " " + _datecode.ToString(),
                    FilePath = (Path.Combine(Util.GetOutputPath(), string.Format("Parameter_{0}.pdf", DateTime.Now.ToString("yyyyMMdd_HHmmss")))),
                    ShowColumns = lHeaderColumns
                };
                ExportFilePDF.ExportParameter(GetContentAsDataTable(), epcExportConfig);
            }

            else if (EType.ET_XLS == eType)
            {
                ExportParameterConfig epcExportConfig = new ExportParameterConfig()
                {
                    DriveType = GetVFDService().GetVFDType(),
                    Model = GetVFDService().GetVFDModel(),
                    Software = _fwVersion.ToString() + " " + _datecode.ToString(),
                    FilePath = (Path.Combine(Util.GetOutputPath(), string.Format("Parameter_{0}.xls", DateTime.Now.ToString("yyyyMMdd_HHmmss")))),
                    ShowColumns = lHeaderColumns
                };
                ExportFileXLS.ExportParameter(GetContentAsDataTable(), epcExportConfig);
            }

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
                txtSearch.TextChanged += ehSearchTextChange;
                System.Diagnostics.Process.Start("explorer.exe", Util.GetOutputPath());
            }));
        }

        private void btnDuplicate_MouseHover(object sender, EventArgs e)
        {
            initCopyMenu();
        }
        /// <summary>
        /// Builds the copy menu under btnDuplicate on the first hover. Import has two sub-items,
        /// for the upload modes with cp_file true or false. Compare has two sub-items: compare
        /// against a file, or against the default column. Write appears unless the first seven
        /// characters of the model string equal the tested prefix and the firmware is at most 1.02.
        /// Most actions first rebind _dtOrigin and recolour the rows, which drops earlier
        /// highlights and any added file column.
        /// </summary>
        protected void initCopyMenu()
        {
            if (null == _copyMenu)
            {
                _copyMenu = new CustomMenu(null);

                // import default file
                CustomMenu.CustomMenuItem dcImport = new CustomMenu.CustomMenuItem(_copyMenu);
                dcImport.Name = "btnImport";
                pmMgr.MakeupUserControl(dcImport, this);
                _copyMenu.AddMenuItem(dcImport);

                // write vfd file

                if (!VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801") ||
                (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801") && _fwVersion > 1.02))
                {
                    CustomMenu.CustomMenuItem dcReset = new CustomMenu.CustomMenuItem(_copyMenu);
                    dcReset.Name = "btnWrite";
                    pmMgr.MakeupUserControl(dcReset, this);
                    // Cancelling the file dialog leaves _vfdFile null, and then no write starts.
                    dcReset.Click += delegate (object sender, EventArgs e)
                    {
                        _copyMenu.ForceHide();
                        _vfdFile = null;
                        _vfdFile = getVFDFile();               
                        dgvData.DataSource = _dtOrigin;
                        resetRowColor();
                        if (_vfdFile != null)
                            bwWriteVFD.RunWorkerAsync();

                    };
                    _copyMenu.AddMenuItem(dcReset);
                }
                

                // compare default file
                CustomMenu.CustomMenuItem dcCompare = new CustomMenu.CustomMenuItem(_copyMenu);
                dcCompare.Name = "btnCompare";
                pmMgr.MakeupUserControl(dcCompare, this);
                _copyMenu.AddMenuItem(dcCompare);

                CustomMenu.CustomMenuItem b_dump = new CustomMenu.CustomMenuItem(_copyMenu);
                b_dump.Name = "btnBIN";
                pmMgr.MakeupUserControl(b_dump, this);
                // File mode: the upload worker reads settings with cp_file true and then writes
                // the list out through SetVFDFilePointSetting.
                b_dump.Click += delegate (object sender, EventArgs e)
                {
                    _copyMenu.ForceHide();
                    cp_file = true;
                    dgvData.DataSource = _dtOrigin;
                    resetRowColor();
                    bwUploadData.RunWorkerAsync();
                    
                };

                dcImport.AddSubMenuItem(b_dump);


                CustomMenu.CustomMenuItem u_dump = new CustomMenu.CustomMenuItem(_copyMenu);
                u_dump.Name = "btnUpload";
                pmMgr.MakeupUserControl(u_dump, this);
                // Drive mode: it only compares the drive against the baseline and highlights the
                // changes.
                u_dump.Click += delegate (object sender, EventArgs e)
                {
                    _copyMenu.ForceHide();
                    cp_file = false;
                    dgvData.DataSource = _dtOrigin;
                    resetRowColor();
                    bwUploadData.RunWorkerAsync();
                };

                dcImport.AddSubMenuItem(u_dump);

                CustomMenu.CustomMenuItem compfileMI = new CustomMenu.CustomMenuItem(_copyMenu);
                compfileMI.Name = "btnCompFile";
                pmMgr.MakeupUserControl(compfileMI, this);
                // The worker starts even if the dialog was cancelled. bwCompareFile checks
                // _vfdFile for null itself.
                compfileMI.Click += delegate (object sender, EventArgs e)
                {
                    _copyMenu.ForceHide();
                    _vfdFile = null;
                    _vfdFile = getVFDFile();
                    dgvData.DataSource = _dtOrigin;
                    resetRowColor();
                    bwCompareFile.RunWorkerAsync();
                };
                dcCompare.AddSubMenuItem(compfileMI);


                CustomMenu.CustomMenuItem compareMI = new CustomMenu.CustomMenuItem(_copyMenu);
                compareMI.Name = "btnCompValue";
                pmMgr.MakeupUserControl(compareMI, this);
                // No rebind here. Only the current grid is recoloured before the comparison paints
                // it.
                compareMI.Click += delegate (object sender, EventArgs e)
                {
                    _copyMenu.ForceHide();
                    resetRowColor();
                    comp_defaultValue();
                };
                dcCompare.AddSubMenuItem(compareMI);


                _copyMenu.Location = new Point(btnDuplicate.Location.X, btnDuplicate.Location.Y + btnDuplicate.Height);
                this.Controls.Add(_copyMenu);
                this.Controls.SetChildIndex(_copyMenu, 4);
                _copyMenu.Visible = true;
            }
            else
            {
                _copyMenu.Visible = !_copyMenu.Visible;
            }
        }

        private bool process_upload()
        {
            return true;
        }

        /// <summary>
        /// Compares the text of columns 3 and 5 in _dtOrigin row by row, and paints the grid row
        /// with the same index light coral when they differ. It relies on the grid showing
        /// _dtOrigin rows in the same order, and it always returns true.
        /// </summary>
        private bool comp_defaultValue()
        {
            for(int i=0; i< _dtOrigin.Rows.Count; i++)
            {
                if(!_dtOrigin.Rows[i][3].ToString().Equals(_dtOrigin.Rows[i][5].ToString()))
                {
                    dgvData.Rows[i].Cells[3].Style.BackColor = Color.LightCoral;
                    dgvData.Rows[i].Cells[3].Style.ForeColor = Color.White;
                    dgvData.Rows[i].Cells[5].Style.BackColor = Color.LightCoral;
                    dgvData.Rows[i].Cells[5].Style.ForeColor = Color.White;
                }

            }
            // Mono draws a cell's new style only when the grid is painted again.
            dgvData.Invalidate();
            return true;
        }

        /// <summary>
        /// Returns FileName whatever button closed the dialog.
        /// </summary>
        private string saveVFDFile()
        {
            string strProgramPath = Application.StartupPath;

            m_savefolder.Filter = "CSV Files (*.csv)|*.csv";
            m_savefolder.Title = "Save the COPY FUNCTION File";
            m_savefolder.ShowDialog();

            return m_savefolder.FileName;
        }

        /// <summary>
        /// Opens the CSV picker in the application's start folder. It returns the chosen path, or
        /// null if the dialog is closed without OK.
        /// </summary>
        private string getVFDFile()
        {
            string retfile = null;
            string strProgramPath = Application.StartupPath;

            m_filefolder.Filter = "CSV Files (*.csv)|*.csv";
            m_filefolder.InitialDirectory = strProgramPath;
            if (m_filefolder.ShowDialog() == DialogResult.OK)
            {
                retfile = m_filefolder.FileName;
            }
            else
                retfile = null;

            return retfile;
        }

        private void btnDuplicate_MouseLeave(object sender, EventArgs e)
        {
            if (null != _copyMenu)
                _copyMenu.ShouldShow();
        }

        /// <summary>
        /// Reads the settings again, in the mode set by cp_file, and compares them item by item
        /// with _defaultVFDdata when both lists have the same length. Each changed code, except
        /// "reserved" and codes starting with H, is read from the drive once more and formatted
        /// into a copy of the grid. Changed rows are highlighted, and the copy becomes the new
        /// snapshot and baseline. In file mode, the list is then annotated and written out.
        /// </summary>
        private void bwUploadData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<string> errorparams = new List<string>();
            List<int> cell_idx = new List<int>();
            string safemode = "reserved";

            Dictionary<string, int> no_use = new Dictionary<string, int>();

            // The workers reach the page's controls through Invoke, on the UI thread.
            Invoke(new MethodInvoker(() =>
            {
                lblMessage.Text = "";
                pmMgr.ShowBlockingWaiting(true);
            }));

            for (int i = 0; i < _dtOrigin.Rows.Count; i++)
            {
                // Maps each upper-cased code to its first row index. A code qualifies if it starts
                // with a letter, has at least three characters from the allowed set, and is longer
                // than four characters. "A2-05" qualifies, while "U1-1" is too short.
                if(Regex.IsMatch(_dtOrigin.Rows[i][1].ToString(), @"^[A-Za-z]{1}[A-Za-z0-9-]{2,}$") && (!no_use.ContainsKey(_dtOrigin.Rows[i][1].ToString().ToUpper())) 
                    && _dtOrigin.Rows[i][1].ToString().Length > 4)
                    no_use.Add(_dtOrigin.Rows[i][1].ToString().ToUpper(), i);
            }
            
           
            VFDAPIService.GetInst().Unique_connect();
            List<VFD_DataStructure.VFDParamList> _reloadVFDdata = VFDAPIService.GetInst().GetVFDSetting(cp_file, no_use);
            VFDAPIService.GetInst().Unique_close();
            // A null read shows the reload-failed message and skips both the comparison and the
            // file output.
            if(_reloadVFDdata == null)
            {
                Invoke(new MethodInvoker(() => lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_reloadfail")));
            }
            else
            {
                // The comparison is by position, so it runs only when both lists have the same
                // length. Otherwise nothing is highlighted.
                if (_reloadVFDdata.Count == _defaultVFDdata.Count)
                {
                    for (int i = 0; i < _defaultVFDdata.Count; i++)
                    {
                        if (_defaultVFDdata[i].value != _reloadVFDdata[i].value)
                        {
                            errorparams.Add(_defaultVFDdata[i].item);
                        }
                    }

                    if (errorparams.Count > 0)
                    {
                        VFDAPIService.GetInst().DefaultConnectionExist();
                        // The grid is read through Invoke because GetContentAsDataTable touches
                        // controls.
                        DataTable _dtCurrent = (DataTable)Invoke(new Func<DataTable>(() => GetContentAsDataTable()));
                        foreach (string tadx in errorparams)
                        {
                            if (!tadx.ToUpper().Equals(safemode.ToUpper()) && (tadx.ToUpper().Substring(0, 1) != "H"))
                            {
                                int b;
                                DataTable _paramlist = new DataTable();
                                for (b = 0; b < _dtCurrent.Rows.Count; b++)
                                {
                                    if (tadx.ToUpper() == _dtCurrent.Rows[b][1].ToString().ToUpper())
                                    {
                                         
                                        string dcmap = VFDAPIService.GetInst().getAddrMapped(_dtCurrent.Rows[b][1].ToString());
                                        // Characters 2 to 5 of the mapped string are parsed as a
                                        // hexadecimal address. If those four characters are
                                        // "1A2B", the address is 6699.
                                        int paramBase = Convert.ToInt32(dcmap.Substring(2, 4), 16);
                                        double r_log = VFDAPIService.GetInst().getWorkingValue(paramBase);
                                        // Every A2 code except A2-32 is split the same way as in
                                        // SetDataSource. For example, r_log 300 gives index 2 and
                                        // number 44.
                                        if (_dtCurrent.Rows[b][1].ToString().Substring(0, 2).ToUpper() == "A2" && _dtCurrent.Rows[b][1].ToString().ToUpper() != "A2-32")
                                        {
                                            int dcValue = Convert.ToInt32(r_log) % 128;
                                            int dcIndex = Convert.ToInt32(r_log) / 128;
                                            if (VFD_GlobalValue.Parameter_encode.ContainsKey(dcIndex))
                                            {
                                                _dtCurrent.Rows[b][3] = VFD_GlobalValue.Parameter_encode[dcIndex] + "." + dcValue.ToString("D2");
                                            }
                                            else
                                                _dtCurrent.Rows[b][3] = r_log.ToString();
                                        }
                                        else
                                        {
                                            if (_dtCurrent.Rows[b][1].ToString().Equals("d1-01") && VFD_GlobalValue.param_value_list.ContainsValue(r_log.ToString()))
                                            {
                                                string key = VFD_GlobalValue.param_value_list.FirstOrDefault(x => x.Value == r_log.ToString()).Key;
                                                _dtCurrent.Rows[b][3] = key.ToString();
                                            }
                                            else
                                                _dtCurrent.Rows[b][3] = r_log.ToString();
                                        }
                                        if (_dtCurrent.Rows[b][1].ToString().Equals("d1-01") && VFD_GlobalValue.param_value_list.ContainsValue(r_log.ToString()))
                                        {
                                            string nameAndvalue = GetVFDService().ChangValueInformation(_dtCurrent.Rows[b][1].ToString(), r_log.ToString());
                                            string[] writeinfo = nameAndvalue.Split(new String[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                            // This is the same split as in CellValueChanged: the
                                            // text after the colon on line number r_log.
                                            _dtCurrent.Rows[b][4] = writeinfo[Convert.ToInt32(r_log.ToString()) * 2 + 1];
                                        }
                                        else
                                        {
                                            _dtCurrent.Rows[b][4] = GetVFDService().ChangValueInformation(_dtCurrent.Rows[b][1].ToString(), r_log.ToString());
                                        }

                                        // The local row list is painted after the rebind, in
                                        // columns 3 and 4.
                                        cell_idx.Add(b);

                                        break;
                                    }
                                }
                            }

                        }
                        Invoke(new MethodInvoker(() =>
                        {
                            dgvData.DataSource = _dtCurrent;
                            if (cell_idx.Count >0)
                            foreach(int cdx in cell_idx)
                            {
                                dgvData.Rows[cdx].Cells[3].Style.BackColor = Color.LightCoral;
                                dgvData.Rows[cdx].Cells[3].Style.ForeColor = Color.White;
                                dgvData.Rows[cdx].Cells[4].Style.BackColor = Color.LightCoral;
                                dgvData.Rows[cdx].Cells[4].Style.ForeColor = Color.White;                     
                            }
                        }));
                        _dtOrigin.Columns.Clear();
                        _dtOrigin.Rows.Clear();
                        // The new snapshot is an independent copy, so later edits to the bound
                        // table do not change _dtOrigin.
                        _dtOrigin = _dtCurrent.Copy();
                        _defaultVFDdata.Clear();
                        _defaultVFDdata = _reloadVFDdata;
                    }
                }
                // Runs whenever the read succeeded, even if the lengths differed and no
                // highlighting was done.
                if (cp_file)
                {
                    foreach (VFD_DataStructure.VFDParamList uptmp in _reloadVFDdata)
                    {
                        uptmp.negative = false;
                        uptmp.point = -1;
                        // Only items whose position falls inside the snapshot get values. Codes
                        // starting with U keep negative false and point -1. Other A2 codes except
                        // A2-32 keep negative false. d1-01 with a key takes the mapped value, and
                        // every other code parses column 3 as a double.
                        if (uptmp.position >= 0 && uptmp.position < _dtOrigin.Rows.Count)
                        {
                            if (uptmp.item.ToUpper().Substring(0, 1) != "U")
                            {
                                uptmp.negative = true;
                                if (_dtOrigin.Rows[uptmp.position][1].ToString().Substring(0, 2).ToUpper() == "A2" && _dtOrigin.Rows[uptmp.position][1].ToString().ToUpper() != "A2-32")
                                    uptmp.negative = false;
                                else if (uptmp.item.ToUpper() == "D1-01" && VFD_GlobalValue.param_value_list.ContainsKey(_dtOrigin.Rows[uptmp.position][3].ToString().ToUpper()))
                                    uptmp.point = Convert.ToDouble(VFD_GlobalValue.param_value_list[_dtOrigin.Rows[uptmp.position][3].ToString().ToUpper()]);
                                else
                                    uptmp.point = Convert.ToDouble(_dtOrigin.Rows[uptmp.position][3].ToString());
                            }
                        }

                    }
                    VFDAPIService.GetInst().SetVFDFilePointSetting(_reloadVFDdata, _vfdFile);
                }
            }
         

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
                // Explorer opens on the start folder only after a successful file-mode run.
                if(cp_file && _reloadVFDdata != null)
                    System.Diagnostics.Process.Start("explorer.exe", Application.StartupPath);

            }));
            // Reset at the end, so the next upload runs in drive mode unless a menu item sets it
            // again.
            cp_file = false;
        }

        /// <summary>
        /// Compares a CSV file with the drive. Both lists are read with the same code-to-row map,
        /// file values are written into an added File column of a copy of _dtOrigin, and rows where
        /// file and drive differ are painted in columns 3 and 6. _dtOrigin itself is not replaced,
        /// so the next rebind hides the File column again.
        /// </summary>
        private void bwCompareFile_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DataTable _dtCurrent = new DataTable();
            List<string> errorparams = new List<string>();
            Dictionary<string, int> no_use = new Dictionary<string, int>();


            Invoke(new MethodInvoker(() =>
            {
                lblMessage.Text = "";
                pmMgr.ShowBlockingWaiting(true);
            }));
            // The field is cleared on every run, so only the differences from this comparison are
            // painted.
            cell_idx.Clear();

            if (_vfdFile !=null)
            {
                _dtCurrent.Clear();
                _dtCurrent = _dtOrigin.Copy();
                int i;
                for (i = 0; i < _dtCurrent.Rows.Count; i++)
                {
                    if (Regex.IsMatch(_dtCurrent.Rows[i][1].ToString(), @"^[A-Za-z]{1}[A-Za-z0-9-]{2,}$") && (!no_use.ContainsKey(_dtCurrent.Rows[i][1].ToString().ToUpper()))
                      && _dtCurrent.Rows[i][1].ToString().Length > 4)
                        no_use.Add(_dtCurrent.Rows[i][1].ToString().ToUpper(), i);
                }

                VFDAPIService.GetInst().Unique_connect();
                List<VFD_DataStructure.VFDParamList> _reloadVFDdata = VFDAPIService.GetInst().GetVFDFileSetting(_vfdFile, no_use);
                List<VFD_DataStructure.VFDParamList> _reloadVFDMemdata = VFDAPIService.GetInst().GetVFDSetting(false, no_use);
                VFDAPIService.GetInst().Unique_close();
                if(_reloadVFDdata == null || _reloadVFDMemdata == null)
                {
                    Invoke(new MethodInvoker(() => lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_reloadfail")));
                }
                else if (_reloadVFDdata.Count == _reloadVFDMemdata.Count)
                {
                    // Adds the File column only while the copy has six or fewer columns. With the
                    // usual six columns, the new one lands at index 6, which the code below writes
                    // to.
                    if (_dtCurrent.Columns.Count <= 6)
                    {
                        DataColumn mycolumn = new DataColumn(pmMgr.GetTranslateString("frm060_Table_Column_File"), typeof(string));
                        _dtCurrent.Columns.Add(mycolumn);
                    }

                    foreach (VFD_DataStructure.VFDParamList loadtmp in _reloadVFDdata)

                    {
                        if (loadtmp.position >= 0 && loadtmp.position < _dtCurrent.Rows.Count)
                        {
                            // Items flagged negative are written as read, except d1-01, which is
                            // shown by its key. The rest go through the A2 rule, where only
                            // positive values are split into group.number.
                            if (loadtmp.negative)
                            {
                                if (_dtCurrent.Rows[loadtmp.position][1].ToString().Equals("d1-01") && VFD_GlobalValue.param_value_list.ContainsValue(loadtmp.value.ToString()))
                                {
                                    string key = VFD_GlobalValue.param_value_list.FirstOrDefault(x => x.Value == loadtmp.value.ToString()).Key;
                                    _dtCurrent.Rows[loadtmp.position][6] = key.ToString();
                                }
                                else _dtCurrent.Rows[loadtmp.position][6] = loadtmp.value.ToString();
                            }
                            else
                            {
                                if (_dtCurrent.Rows[loadtmp.position][1].ToString().Substring(0, 2).ToUpper() == "A2" && _dtCurrent.Rows[loadtmp.position][1].ToString().ToUpper() != "A2-32")
                                {
                                    if (Convert.ToInt32(loadtmp.value.ToString()) > 0)
                                    {
                                        int dcValue = Convert.ToInt32(loadtmp.value.ToString()) % 128;
                                        int dcIndex = Convert.ToInt32(loadtmp.value.ToString()) / 128;

                                        if (VFD_GlobalValue.Parameter_encode.ContainsKey(dcIndex))
                                        {
                                            _dtCurrent.Rows[loadtmp.position][6] = VFD_GlobalValue.Parameter_encode[dcIndex] + "." + dcValue.ToString("D2");
                                        }
                                        else
                                            _dtCurrent.Rows[loadtmp.position][6] = loadtmp.value.ToString();
                                    }
                                    else
                                        _dtCurrent.Rows[loadtmp.position][6] = loadtmp.value.ToString();
                                }
                                else
                                {
                                    _dtCurrent.Rows[loadtmp.position][6] = loadtmp.value.ToString();
                                }
                            }
                        }

                    }

                    int idx;
                    // The file and drive lists are compared by index, which relies on both being
                    // read with the same map and having equal length, as checked above.
                    for (idx = 0; idx < _reloadVFDMemdata.Count; idx++)
                    {
                        if (_reloadVFDMemdata[idx].value != _reloadVFDdata[idx].value)
                        {

                            if (_reloadVFDdata[idx].position >= 0 && _reloadVFDdata[idx].position < _dtCurrent.Rows.Count)
                            {
                                cell_idx.Add(_reloadVFDdata[idx].position);
                            }

                        }
                    }
                    MethodInvoker temp;
                    Invoke(temp = new MethodInvoker(() =>
                    {
                        dgvData.DataSource = _dtCurrent;
                        if (cell_idx.Count > 0)
                            foreach (int cdx in cell_idx)
                            {
                                dgvData.Rows[cdx].Cells[3].Style.BackColor = Color.LightCoral;
                                dgvData.Rows[cdx].Cells[3].Style.ForeColor = Color.White;
                                dgvData.Rows[cdx].Cells[6].Style.BackColor = Color.LightCoral;
                                dgvData.Rows[cdx].Cells[6].Style.ForeColor = Color.White;
                            }

                    }));

                }
            }

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
            }));
        }

        /// <summary>
        /// Writes the chosen CSV to the drive. First it refreshes _dtOrigin from the grid and reads
        /// the drive settings as the baseline. After a successful write it starts bwUploadData,
        /// which compares the new drive state with that baseline and highlights what the file
        /// changed. A failed write shows a message chosen by model.
        /// </summary>
        private void bwWriteVFD_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool writeVFDstatus = false;

            Invoke(new MethodInvoker(() =>
            {
                lblMessage.Text = "";
                pmMgr.ShowBlockingWaiting(true);
            }));
            if (_vfdFile !=null)
            {
                // The grid is read through Invoke because this runs on a worker thread.
                _dtOrigin = (DataTable)Invoke(new Func<DataTable>(() => GetContentAsDataTable()));

                Dictionary<string, int> no_use = new Dictionary<string, int>(); //not use
                cp_file = false;

                VFDAPIService.GetInst().Unique_connect();
                _defaultVFDdata = VFDAPIService.GetInst().GetVFDSetting(false, no_use);
                VFDAPIService.GetInst().Unique_close();

                VFDAPIService.GetInst().Unique_connect();
                writeVFDstatus = VFDAPIService.GetInst().WriteVFDFileSetting(_vfdFile);
                VFDAPIService.GetInst().Unique_close();

                if (writeVFDstatus)
                {
                    cp_file = false;
                    // The upload worker runs on its own and shows its own waiting overlay. This
                    // worker then hides the overlay below, which can happen while the upload is
                    // still running.
                    bwUploadData.RunWorkerAsync();
                }
            }
            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
            }));

            if(writeVFDstatus == false)
            Invoke(new MethodInvoker(() =>
            {
                // Picks the message by the first seven characters of the model string. Several
                // prefixes share a message, and a prefix not listed leaves lblMessage empty.
                if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_8000");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_6000");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_6800");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_8000");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_8000");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_6800");
                else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
                    lblMessage.Text = pmMgr.GetTranslateString("frm140_ParameterOverview_writefail_6800");

            }));
                
        }

        /// <summary>
        /// Opens a guide PDF chosen by model family and then by the LCID string. Any LCID other
        /// than the two tested values gets the _1033 file, and an unlisted model falls back to the
        /// 8000 set of files.
        /// </summary>
        private void btnGuide_Click(object sender, EventArgs e)
        {
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002")
                || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003"))
            {
                if (VFD_GlobalValue.LCID == "1028")
                {
                    Util.OpenDocument("8000.pdf");
                }
                else if (VFD_GlobalValue.LCID == "2052")
                {
                    Util.OpenDocument("8000_2052.pdf");
                }
                else
                {
                    Util.OpenDocument("8000_1033.pdf");
                }
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                if (VFD_GlobalValue.LCID == "1028")
                {
                    Util.OpenDocument("6800.pdf");
                }
                else if (VFD_GlobalValue.LCID == "2052")
                {
                    Util.OpenDocument("6800_2052.pdf");
                }
                else
                {
                    Util.OpenDocument("6800_1033.pdf");
                }
            }
            else if(VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000"))
            {
                if (VFD_GlobalValue.LCID == "1028")
                {
                    Util.OpenDocument("6000.pdf");
                }
                else if (VFD_GlobalValue.LCID == "2052")
                {
                    Util.OpenDocument("6000_2052.pdf");
                }
                else
                {
                    Util.OpenDocument("6000_1033.pdf");
                }
            }
            else
            {
                if (VFD_GlobalValue.LCID == "1028")
                {
                    Util.OpenDocument("8000.pdf");
                }
                else if (VFD_GlobalValue.LCID == "2052")
                {
                    Util.OpenDocument("8000_2052.pdf");
                }
                else
                {
                    Util.OpenDocument("8000_1033.pdf");
                }
            }
        }

        /// <summary>
        /// Uses the search dialog as a keyword prompt and echoes the answer into lblMessage. One
        /// fixed keyword adds the hidden H1/H2 rows when they are not shown, and another removes
        /// them when they are, with _hiddenparameter tracking the state. Any other answer only
        /// changes the message.
        /// </summary>
        private void lblTitle_Click(object sender, EventArgs e)
        {
            frm090_Search search = pmMgr.GetUicomponent("frm090_Search") as frm090_Search;
            search.CHMTarget = typeof(frm140_ParameterOverview).Name;
            search.Title = pmMgr.GetTranslateString("frm140_Parameters_Password_lblTitle");
            search.EventResult += (string i_sKeyword, frm090_Search i_inst) =>
            {
                pmMgr.CloseModel(null);
                if ((null != i_sKeyword))
                {
                    lblMessage.Text = i_sKeyword;
                    if (i_sKeyword == "1234" && !_hiddenparameter)
                    {
                        bwPrepareHiddenData.RunWorkerAsync();
                        // The flag flips as soon as the worker is started, not when it finishes.
                        _hiddenparameter = true;
                    }
                    else if (i_sKeyword == "5678" && _hiddenparameter)
                    {
                        bwClearHiddenData.RunWorkerAsync();
                        _hiddenparameter = false;
                    }
                }
            };
            pmMgr.DoModel(search);
        }

        /// <summary>
        /// Refreshes the snapshot from the grid and always returns true.
        /// </summary>
        private bool getHiddenParameters()
        {
            _dtOrigin = GetContentAsDataTable(false);

            return true;
        }
        /// <summary>
        /// Appends 200 rows, H1-00 to H1-99 and then H2-00 to H2-99, to a copy of the grid. Each
        /// value is read from the drive at the address given by the mapped string's hex characters,
        /// and only columns 1 and 3 are filled. For j = 7 the code is "H1-07". The copy is then
        /// bound and becomes the new snapshot.
        /// </summary>
        private void bwPrepareHiddenData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            DataTable _dtCurrent = new DataTable();


            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(true);
            }));

            _dtCurrent = GetContentAsDataTable(false);

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 100; j++)
                {
                    string dcMappname;
                    if (i == 0)
                        dcMappname = "H1-" + j.ToString("D2");
                    else
                        dcMappname = "H2-" + j.ToString("D2");

                    string dcMappdata = VFDAPIService.GetInst().getAddrMapped(dcMappname);
                    int dccaseMappData = Convert.ToInt32(dcMappdata.Substring(2, 4), 16);
                    double dcData = VFDAPIService.GetInst().getWorkingValue(dccaseMappData);

                    DataRow newData = _dtCurrent.NewRow();
                    newData[1] = dcMappname;
                    newData[3] = dcData.ToString();
                    _dtCurrent.Rows.Add(newData);
                }
            }
            Invoke(new MethodInvoker(() =>
            {
                dgvData.DataSource = _dtCurrent;
            }));

            _dtOrigin.Columns.Clear();
            _dtOrigin.Rows.Clear();
            _dtOrigin = _dtCurrent.Copy();

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
            }));
        }
        /// <summary>
        /// Removes rows whose code starts with H followed by two or more allowed characters, then
        /// binds the result and makes it the new snapshot.
        /// </summary>
        private void bwClearHiddenData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DataTable _dtCurrent = new DataTable();
            DataTable _paramlist = new DataTable();

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(true);
            }));

            _dtCurrent = GetContentAsDataTable(false);

            // The loop runs from the end so that RemoveAt does not shift rows that have not been
            // checked yet.
            for (int i = _dtCurrent.Rows.Count - 1; i > 0; i--)
            {
                if (Regex.IsMatch(_dtCurrent.Rows[i][1].ToString(), @"^H[A-Za-z0-9-]{2,}$"))
                {
                    _dtCurrent.Rows.RemoveAt(i);
                }
            }

            Invoke(new MethodInvoker(() => { 
            dgvData.DataSource = _dtCurrent;
            }));

            _dtOrigin.Columns.Clear();
            _dtOrigin.Rows.Clear();
            _dtOrigin = _dtCurrent.Copy();

            Invoke(new MethodInvoker(() =>
            {
                pmMgr.ShowBlockingWaiting(false);
            }));

        }
    }
}

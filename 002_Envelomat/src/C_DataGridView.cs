/*
 * Extends the grid to show one page of rows at a time from a larger source, and to keep its column
 * layout between sessions. Paging runs through ShowPage. It takes the cache table from
 * DataSourceFull and gets the total from OnGetRecordCount or the cache. When the page falls
 * outside the cached range it asks OnLoadCache for a window of rows around the requested start,
 * then binds a page-sized copy of those rows. IndexStart, DataSourceFull, BindDataSource and size
 * changes all end in ShowPage, and Reset clears the cache state they share. Column name, width and
 * display index are serialized through C_Serialization and stored under SettingsName, and a
 * settings image in the top-left header cell opens a menu to save, reload or restore the layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

public class C_DataGridView : DataGridView
{
  /// <summary>
  /// Lowest width a restored column gets; RowsCountPerGrid also falls back to this value as a row
  /// count.
  /// </summary>
  public const int _minimumColumnWidth = 20;
  /// <summary>
  /// Top-left corner of the settings image inside the header cell, set while painting and used to
  /// hit-test clicks; it stays (0,0) until the first paint.
  /// </summary>
  private Point _imageLocation = new Point(0, 0);
  /// <summary>
  /// Makes the first completed data binding apply the stored layout, and no later one.
  /// </summary>
  private bool _firstTime = true;
  /// <summary>
  /// -1 means the total is unknown, which makes ShowPage run RecordCountDetection.
  /// </summary>
  private int _recordCount = -1;
  private int _recordCountTable = -1;
  /// <summary>
  /// Recomputed as RowsPerPage * CachePagesCount before every cache load.
  /// </summary>
  private int _chacheSize = 500;
  private int _cachePagesCount = 21;
  private bool _doubleBufferedEnabled = true;

  private IContainer components;
  private ContextMenuStrip contextMenuStripGrid;
  private ToolStripMenuItem toolStripMenuItemSave;
  private ToolStripMenuItem toolStripMenuItemLoad;
  private ToolStripMenuItem toolStripMenuItemFactory;
  private Label labelToolTip;

  public C_DataGridView()
  {
    InitializeComponent();
    Init();
  }

  /// <summary>
  /// Adding to the container ties this grid's disposal to that container.
  /// </summary>
  public C_DataGridView(IContainer container)
  {
    container.Add(this);
    InitializeComponent();
    Init();
  }

  /// <summary>
  /// Request sent through OnLoadCache: StartIndex is the absolute record index of the first wanted
  /// row and EndIndex is StartIndex plus the cache size. The handler must set DataTable, whose
  /// first row is then taken as record StartIndex.
  /// </summary>
  public class TEventCache : EventArgs
  {
    private int _startIndex;
    private int _endIndex;
    private DataTable _dataTable;

    public DataTable DataTable
    {
      get { return _dataTable; }
      set { _dataTable = value; }
    }

    public int StartIndex
    {
      get { return _startIndex; }
      set { _startIndex = value; }
    }

    public int EndIndex
    {
      get { return _endIndex; }
      set { _endIndex = value; }
    }

    public TEventCache(int startIndex, int endIndex)
    {
      _startIndex = startIndex;
      _endIndex = endIndex;
    }
  }

  /// <summary>
  /// Filled by an OnGetRecordCount handler with the total number of records.
  /// </summary>
  public class TEventRecordCount : EventArgs
  {
    private int _recordCount;

    public int RecordCount
    {
      get { return _recordCount; }
      set { _recordCount = value; }
    }
  }

  /// <summary>
  /// One column's saved layout; it has a parameterless constructor and settable properties so an
  /// instance can be built empty and filled in.
  /// </summary>
  [Serializable]
  public class C_GridColumn
  {
    private int _displayIndex;
    private string _columnName;
    private int _width = _minimumColumnWidth;

    public C_GridColumn()
    { }

    public C_GridColumn(string columnName, int width, int index)
    {
      _columnName = columnName;
      _width = width;
      _displayIndex = index;
    }

    public string ColumnName
    {
      get { return _columnName; }
      set { _columnName = value; }
    }

    public int Width
    {
      get
      {
        // Widths under 20, including 0 from an empty instance, are raised to 20 on read.
        if (_width < _minimumColumnWidth)
          return _minimumColumnWidth;
        return _width;
      }

      set { _width = value; }
    }

    public int DisplayIndex
    {
      get { return _displayIndex; }
      set { _displayIndex = value; }
    }
  }

  [Serializable]
  public class C_ListColumns
  {
    private List<C_GridColumn> _listColumns = new List<C_GridColumn>();

    public C_ListColumns()
    { }

    /// <summary>
    /// Snapshot of every column in the collection; a column that throws while being read is left
    /// out.
    /// </summary>
    public C_ListColumns(DataGridViewColumnCollection columns)
    {
      C_GridColumn settings;
      foreach (DataGridViewColumn column in columns)
      {
        try
        {
          settings = new C_GridColumn(column.Name, column.Width, column.DisplayIndex);
          _listColumns.Add(settings);
        }
        catch
        {
        }
      }
    }

    public List<C_GridColumn> ListColumns
    {
      get { return _listColumns; }
      set { _listColumns = value; }
    }
  }

  /// <summary>
  /// Layout captured before any stored one is applied; ResetColumns restores it.
  /// </summary>
  private C_ListColumns _originalColumns;

  private string _settingsName;

  private Exception _settingsException;

  public void SaveColumns()
  {
    // Stores under SettingsName; with a null name the layout is only serialized, not stored.
    SaveColumns(this, _settingsName);
  }

  public void LoadColumns()
  {
    // Takes a snapshot only if none exists, so the restorable layout is the one present before the
    // stored layout is applied.
    if (_originalColumns == null || _originalColumns.ListColumns.Count <= 0)
      _originalColumns = new C_ListColumns(this.Columns);
    LoadColumnsFromRegistry(this, _settingsName);
  }

  public void ResetColumns()
  {
    // Clears the stored layout so the next load keeps the restored one.
    C_Functions.SetUserValue(_settingsName, "");
    LoadColumns(this, _originalColumns);
  }

  /// <summary>
  /// Public and callable more than once; each handler is removed before it is added, so repeated
  /// calls leave one subscription each (removing an absent handler does nothing).
  /// </summary>
  public void Init()
  {
    Reset();
    SetDoubleBuffered(_doubleBufferedEnabled);
    SetRowsPerPage(RowsCountPerGrid(this));
    DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(C_DataGridView_DataBindingComplete);
    DataBindingComplete += new DataGridViewBindingCompleteEventHandler(C_DataGridView_DataBindingComplete);
    toolStripMenuItemSave.Click -= new EventHandler(toolStripMenuItemSave_Click);
    toolStripMenuItemSave.Click += new EventHandler(toolStripMenuItemSave_Click);
    toolStripMenuItemLoad.Click -= new EventHandler(toolStripMenuItemLoad_Click);
    toolStripMenuItemLoad.Click += new EventHandler(toolStripMenuItemLoad_Click);
    toolStripMenuItemFactory.Click -= new EventHandler(toolStripMenuItemFactory_Click);
    toolStripMenuItemFactory.Click += new EventHandler(toolStripMenuItemFactory_Click);
  }

  /// <summary>
  /// Overridden with an empty body, so the base handling, including raising RowsRemoved, does not
  /// run for this grid.
  /// </summary>
  protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
  {
  }

  private void SetDoubleBuffered(bool enabled)
  {
    try
    {
      Type type = this.GetType();
      // DoubleBuffered is protected on Control, so it is set by reflection; any failure leaves
      // buffering unchanged.
      System.Reflection.PropertyInfo prop = type.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.NonPublic);
      prop.SetValue(this, enabled, null);
    }
    catch
    {
    }
  }

  [Browsable(false)]
  [Bindable(false)]
  public bool DoubleBufferedEnabled
  {
    get { return _doubleBufferedEnabled; }
    set
    {
      _doubleBufferedEnabled = value;
      SetDoubleBuffered(_doubleBufferedEnabled);
    }
  }

  [Browsable(true)]
  [DefaultValue(21)]
  public int CachePagesCount
  {
    get { return _cachePagesCount; }
    set
    {
      // Kept at 3 or more so a cache window holds at least one page before and one after the
      // current page.
      if (value < 3)
        value = 3;
      _cachePagesCount = value;
    }
  }

  /// <summary>
  /// Absolute record index of the first row on the current page.
  /// </summary>
  private int _indexStart;
  private int _rowsPerPage;
  /// <summary>
  /// Absolute record indexes of the cache's first row and one past its last; equal values mean the
  /// cache is empty.
  /// </summary>
  private int _startCache;
  private int _endCache;
  private object _dataSourceFull;
  /// <summary>
  /// Page table: same schema as the cache, holding just the rows shown.
  /// </summary>
  private DataTable _dataTableTemp;
  private DataTable _tableCache;
  /// <summary>
  /// First visible scrolling column, reapplied after each rebind.
  /// </summary>
  private int _columnIndex;

  private BindingSource _bindingSourceSelectedPart;

  public BindingSource BindingSourceSelectedPart
  {
    get { return _bindingSourceSelectedPart; }
  }

  public event System.EventHandler OnRowsPerPageChanged;

  public int RowsPerPage
  {
    get { return _rowsPerPage; }
  }

  private void SetRowsPerPage(int rowsPerPage)
  {
    // OnRowsPerPageChanged is raised only when the value actually changes.
    bool changed = _rowsPerPage != rowsPerPage;
    if (changed)
    {
      _rowsPerPage = rowsPerPage;
      if (OnRowsPerPageChanged != null)
        OnRowsPerPageChanged(this, new EventArgs());
    }
  }

  public event System.EventHandler OnRecordCountChanged;

  public event EventHandler<TEventCache> OnLoadCache;

  public event EventHandler<TEventRecordCount> OnGetRecordCount;

  public int RecordCount
  {
    get { return _recordCount; }
  }

  [Bindable(true)]
  public int IndexStart
  {
    get { return _indexStart; }

    set
    {
      // Setting the start redraws at once; ShowPage may clamp the value to the valid range.
      _indexStart = value;
      ShowPage();
    }
  }

  public void BindDataSource(object dataSource)
  {
    // Clears the cache first, so even the same object already set is read again from scratch.
    Reset();
    DataSourceFull = dataSource;
  }

  public void Reset()
  {
    _startCache = 0;
    _endCache = 0;
    _recordCount = -1;
    _tableCache = null;
  }

  [Bindable(true)]
  [Browsable(true)]
  public object DataSourceFull
  {
    get { return _dataSourceFull; }

    set
    {
      object previous = _dataSourceFull;
      _dataSourceFull = value;
      try
      {
        // Reference comparison: assigning the same object again keeps the cache and only redraws
        // the page.
        if (_dataSourceFull == null || _dataSourceFull != previous)
          Reset();
        ShowPage();
        // Raised after every assignment, in addition to any raise from RecordCountDetection inside
        // ShowPage.
        if (OnRecordCountChanged != null)
          OnRecordCountChanged(this, new EventArgs());
      }
      catch (Exception ex)
      {
        C_Exception.ShowException(ex, true);
      }
    }
  }

  public int RowsCountPerGrid(DataGridView currentDataGridView)
  {
    int rowsPerPage;
    int columnHeaderHeight = currentDataGridView.ColumnHeadersHeight;
    int gridHeight = currentDataGridView.Height - columnHeaderHeight;
    DataGridViewRow template = currentDataGridView.RowTemplate;
    int rowHeight = template.Height;
    try
    {
      // Example: height 500, header 40, row 22 gives 460 / 22 = 20, minus 1 = 19 rows. A row
      // height of 0 throws, and 20 is used.
      rowsPerPage = (gridHeight / rowHeight) - 1;
    }
    catch
    {
      rowsPerPage = _minimumColumnWidth;
    }
    return rowsPerPage;
  }

  /// <summary>
  /// A start index of 0 or more replaces IndexStart; the default -1 redraws at the current start.
  /// </summary>
  public void ShowPage(int startRowIndex = -1)
  {
    System.Windows.Forms.Cursor cursor = this.Cursor;
    try
    {
      Cursor = System.Windows.Forms.Cursors.WaitCursor;
      BindingSource bindingSource = _dataSourceFull as BindingSource;
      DataSet dataSet = _dataSourceFull as DataSet;

      if (startRowIndex >= 0)
        _indexStart = startRowIndex;

      // The cache is located only after a Reset. It is taken from a DataTable behind a
      // BindingSource, or from the DataMember table of a DataSet given directly or behind a
      // BindingSource. With none found, nothing is shown.
      if (_tableCache == null)
      {
        if (bindingSource != null)
        {
          dataSet = bindingSource.DataSource as DataSet;
          if (dataSet == null)
            _tableCache = bindingSource.DataSource as DataTable;
        }

        if (dataSet != null && !string.IsNullOrEmpty(DataMember))
          _tableCache = dataSet.Tables[DataMember];

        if (_tableCache == null)
          dataSet = _dataSourceFull as DataSet;
      }

      if (_dataSourceFull != null)
      {
        // The total is fetched once per source and kept until Reset.
        if (_recordCount < 0)
          RecordCountDetection();
      }
      else
        _recordCount = -1;

      if (_tableCache != null)
      {
        // When the cache is the bound table itself, _startCache is 0 and this covers all its rows.
        _endCache = _startCache + _tableCache.Rows.Count;
        _dataTableTemp = _tableCache.Clone();

        // Clamps so the last page is full: 100 records with 20 per page turns a start of 95 into
        // 80; fewer records than a page gives a negative start, raised to 0.
        if (_indexStart + _rowsPerPage > _recordCount)
          _indexStart = _recordCount - _rowsPerPage;
        if (_indexStart < 0)
          _indexStart = 0;
       
        // | binds tighter than &&, so a load needs a handler and any of three cases: empty cache,
        // page starting before the cache, or page ending past the cache while more records exist.
        if (_endCache == _startCache    
          | _startCache > _indexStart
          | (_endCache < _recordCount && _endCache < _indexStart + _rowsPerPage)
          && OnLoadCache != null)
        {
          _chacheSize = _rowsPerPage * _cachePagesCount;
          try
          {
            // Centres the page in the window: with 20 rows and 21 pages the window is 420 rows
            // starting 200 before the page, so start 1000 loads 800 to 1220. Start 50 gives -150,
            // raised to 0.
            int i = _indexStart - _rowsPerPage * (_cachePagesCount - 1) / 2;

            if (i < 0)
              i = 0;

            TEventCache cache = new TEventCache(i, i + _chacheSize);
            OnLoadCache(this, cache);
            _tableCache = cache.DataTable;
            _startCache = i;
            _endCache = _startCache + _tableCache.Rows.Count;
          }
          catch
          {
            // A failed load marks the cache empty, so the next ShowPage asks again.
            _endCache = _startCache;
          }
        }
        int row;
        // Rows are taken relative to the cache start; indexes past its end throw and are skipped,
        // so a page can come out short.
        for (row = _indexStart - _startCache; row < _indexStart + _rowsPerPage - _startCache; row++)
        {
          try
          {
            _dataTableTemp.ImportRow(_tableCache.Rows[row]);
          }
          catch
          {
          }
        }

        if (this.CurrentCell != null)
          _columnIndex = this.FirstDisplayedScrollingColumnIndex;

        object saveObj = null;

        // The current row is kept before rebinding so it can be selected again on the new page.
        try
        {
          if (BindingSourceSelectedPart != null)
            saveObj = this.BindingSourceSelectedPart.Current;
        }
        catch
        {
        }

        _bindingSourceSelectedPart = new BindingSource(_dataTableTemp, null);
        // Each new page table is hooked so deletions made in the grid are passed on to the cache.
        _dataTableTemp.RowDeleted += new DataRowChangeEventHandler(_dataTableTemp_RowDeleted);
        this.DataSource = this.BindingSourceSelectedPart;

        // The row is found again by value, not by reference: the first row whose columns all match
        // as strings, with both-DBNull counted as a match, becomes current. A column whose lookup
        // throws does not count as a mismatch. With no match the position stays at the default.
        if (saveObj != null)
        {
          try
          {
            DataView dv = this.BindingSourceSelectedPart.List as DataView;
            if (dv != null)
            {
              DataRowView savedRowView = saveObj as DataRowView;
              if (savedRowView != null)
              {
                int index = 0;
                foreach (DataRowView rowView in dv)
                {
                  bool equal = true;
                  foreach (DataColumn column in dv.Table.Columns)
                  {
                    try
                    {
                      if (savedRowView[column.ColumnName] == DBNull.Value && rowView[column.ColumnName] == DBNull.Value)
                        continue;
                      if (savedRowView[column.ColumnName].ToString() != rowView[column.ColumnName].ToString())
                      {
                        equal = false;
                        break;
                      }
                    }
                    catch
                    {
                    }
                  }
                  if (equal)
                  {
                    this._bindingSourceSelectedPart.Position = index;
                    break;
                  } 
                  index++;
                }
              }
            }
          }
          catch
          {
          }
        }

        try
        {
          this.FirstDisplayedScrollingColumnIndex = _columnIndex;
        }
        catch
        {
        }
      }
    }
    catch (Exception ex)
    {
      C_Exception.ShowException(ex, true);
    }
    finally
    {
      this.Cursor = cursor;
    }
  }

  /// <summary>
  /// Removes from the cache the first row whose values equal the deleted page row's original
  /// values. Both-DBNull columns count as equal, and a column that throws counts as different.
  /// Cache rows are compared through Global_FunLib.GetFieldValueString.
  /// </summary>
  void _dataTableTemp_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
  {
    try
    {
      foreach (DataRow row in _tableCache.Rows)
      {
        bool equal = true;
        foreach (DataColumn column in _tableCache.Columns)
        {
          try
          {
            // The Original version is read because the deleted row's current values are no longer
            // available.
            if (e.Row[column.ColumnName, DataRowVersion.Original] == DBNull.Value & row[column.ColumnName] == DBNull.Value)
              continue;
            if (Global_FunLib.GetFieldValueString(row, column.ColumnName) != e.Row[column.ColumnName, DataRowVersion.Original].ToString())
              equal = false;
          }
          catch
          {
            equal = false;
          }
        }
        if (equal)
        {
          row.Delete();
          break;
        }
      }
    }
    catch
    {
    }
  }

  /// <summary>
  /// Without an OnGetRecordCount handler the count falls back to the rows of the bound table, or
  /// to the table count field, which starts at -1 and is only set at its declaration.
  /// </summary>
  public void RecordCountDetection()
  {
    // The handler's value is taken as given, including 0 or a negative value.
    if (OnGetRecordCount != null)
    {
      TEventRecordCount args = new TEventRecordCount();
      OnGetRecordCount(this, args);
      _recordCount = args.RecordCount;
    }
    else
      _recordCount = _tableCache != null ? _tableCache.Rows.Count : _recordCountTable;

    if (OnRecordCountChanged != null)
      OnRecordCountChanged(this, new EventArgs());
  }

  private void C_DataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
  {
    try
    {
      // The flag is cleared only after LoadColumns returns; if it throws, the next binding tries
      // again.
      if (_firstTime)
      {
        this.LoadColumns();
        _firstTime = false;
      }
    }
    catch
    {
    }
  }

  private Form _parentForm;

  /// <summary>
  /// Walks up to the top-most ancestor and returns it, hooking ParentChanged on every ancestor on
  /// the way. Remove-then-add keeps a single subscription when the walk repeats.
  /// </summary>
  public Control GetParent(Control control)
  {
    Control result = null;
    if (control.Parent != null)
    {
      result = control.Parent;
      result.ParentChanged -= new EventHandler(result_ParentChanged);
      result.ParentChanged += new EventHandler(result_ParentChanged);
      result = GetParent(result);
    }
    else
    {
      result = control;
    }
    return result;
  }

  /// <summary>
  /// When the control whose parent changed is a Form, that Form's Load is hooked so the stored
  /// layout is applied when it loads.
  /// </summary>
  private void result_ParentChanged(object sender, EventArgs e)
  {
    if (sender is Form)
    {
      _parentForm = sender as Form;
      _parentForm.Load -= new EventHandler(_parentForm_Load);
      _parentForm.Load += new EventHandler(_parentForm_Load);
    }
  }

  private void C_DataGridView_ParentChanged(object sender, EventArgs e)
  {
    GetParent(sender as Control);
  }

  private void _parentForm_Load(object sender, EventArgs e)
  {
    LoadColumnsFromRegistry(this, _settingsName);
  }

  private void C_DataGridView_ChangeUICues(object sender, UICuesEventArgs e)
  {
  }

  /// <summary>
  /// A click on the settings image in the top-left header cell opens the settings menu and is not
  /// passed to the base handling; any other click is.
  /// </summary>
  protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
  {
    bool handled = false;
    try
    {
      if (_settingsImage != null && e.ColumnIndex == -1 && e.RowIndex == -1
        && e.X >= _imageLocation.X && e.X <= _imageLocation.X + _settingsImage.Width
        && e.Y >= _imageLocation.Y && e.Y <= _imageLocation.Y + _settingsImage.Height)
      {
        // The top-left header cell starts at the client origin, so the cell-relative point plus
        // the origin's screen position gives the screen point for the menu.
        Point location = e.Location;
        Point origin = this.PointToScreen(Point.Empty);
        location.Offset(origin);
        contextMenuStripGrid.Show(location);
        handled = true;
      }
    }
    catch
    {
    }
    if (!handled)
      base.OnCellMouseDown(e);
  }

  protected override void OnCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventArgs e)
  {
    try
    {
      // The header tooltip text comes from the hidden label, whose text is set from resources.
      if (_settingsImage != null && e.ColumnIndex == -1 && e.RowIndex == -1)
        e.ToolTipText = labelToolTip.Text;
      base.OnCellToolTipTextNeeded(e);
    }
    catch
    {
    }
  }

  /// <summary>
  /// Base handling runs first so other CellPainting subscribers still get the event.
  /// </summary>
  protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
  {
    base.OnCellPainting(e);
    try
    {
      if (_settingsImage != null)
      {
        if (e.ColumnIndex == -1 && e.RowIndex == -1)
        {
          // The whole header cell is painted before the image goes on top, because Handled stops
          // the default painting afterwards.
          e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
          // Centres the image: a 40x30 cell with a 16x16 image puts it at (12,7).
          _imageLocation = new Point(e.CellBounds.Width / 2 - _settingsImage.Width / 2, e.CellBounds.Height / 2 - _settingsImage.Height / 2);
          e.Graphics.DrawImage(_settingsImage, _imageLocation.X, _imageLocation.Y, _settingsImage.Width, _settingsImage.Height);
          e.Handled = true;
        }
      }
    }
    catch
    {
    }
  }

  /// <summary>
  /// Replaces the restorable layout with the columns present when the handle is created.
  /// </summary>
  private void C_DataGridView_HandleCreated(object sender, EventArgs e)
  {
    try
    {
      _originalColumns = new C_ListColumns(this.Columns);
    }
    catch
    {
    }
  }

  /// <summary>
  /// Returns the control itself if it is a Form, else the nearest Form among its ancestors, or
  /// null.
  /// </summary>
  private Form GetParentForm(Control parent)
  {
    Form form = parent as Form;
    if (form != null)
      return form;
    if (parent != null)
      return GetParentForm(parent.Parent);
    return null;
  }

  [Browsable(true)]
  public Image SettingsImage
  {
    get { return _settingsImage; }
    set
    {
      _settingsImage = value;
      // Repaints only the top-left header cell, where the image is drawn.
      InvalidateCell(-1, -1);
    }
  }

  [Browsable(false)]
  public Exception SettingsException
  {
    get { return _settingsException; }
    set { _settingsException = value; }
  }

  public string SettingsName
  {
    get { return _settingsName; }
    set { _settingsName = value; }
  }

  public static string SaveColumns(DataGridView dataGridView, string name = null)
  {
    if (dataGridView != null)
      return SaveColumns(dataGridView.Columns, name);
    return null;
  }

  /// <summary>
  /// Returns the layout as a serialized string, or null if serializing fails; it is stored only
  /// when a name is given.
  /// </summary>
  public static string SaveColumns(DataGridViewColumnCollection columns, string name = null)
  {
    string result = null;
    try
    {
      C_ListColumns listColumns = new C_ListColumns(columns);
      result = C_Serialization.Serialize(listColumns);
      if (name != null)
        C_Functions.SetUserValue(name, result);
    }
    catch
    {
    }
    return result;
  }

  public static void LoadColumnsFromRegistry(DataGridView dataGridView, string name)
  {
    try
    {
      string xml = C_Functions.GetUserValueString(name, null);
      // A missing or empty stored value leaves the current layout untouched.
      if (!string.IsNullOrEmpty(xml))
        LoadColumns(dataGridView, xml);
    }
    catch
    {
    }
  }

  /// <summary>
  /// A string that does not deserialize leaves the grid as it is.
  /// </summary>
  public static void LoadColumns(DataGridView dataGridView, string xml)
  {
    try
    {
      C_ListColumns listColumns = (C_ListColumns)C_Serialization.Deserialize(xml, typeof(C_ListColumns));
      LoadColumns(dataGridView, listColumns);
    }
    catch
    {
    }
  }

  private static void LoadColumns(DataGridView dataGridView, C_ListColumns listColumns)
  {
    if (listColumns != null)
    {
      DataGridViewColumn column;
      foreach (C_GridColumn settings in listColumns.ListColumns.OrderBy(c => c.DisplayIndex))
      {
        try
        {
          // Names that no longer exist in the grid are skipped. Display indexes are applied in
          // ascending order, so no assignment shifts the columns already placed.
          if (dataGridView.Columns.Contains(settings.ColumnName))
          {
            column = dataGridView.Columns[settings.ColumnName];
            if (column != null)
            {
              column.DisplayIndex = settings.DisplayIndex;
              // Width passes through the getter, so stored values under 20 arrive as 20.
              column.Width = settings.Width;
            }
          }
        }
        catch
        {
        }
      }
    }
  }

  private void toolStripMenuItemFactory_Click(object sender, EventArgs e)
  {
    ResetColumns();
  }

  private void toolStripMenuItemLoad_Click(object sender, EventArgs e)
  {
    LoadColumns();
  }

  private void toolStripMenuItemSave_Click(object sender, EventArgs e)
  {
    SaveColumns();
  }

  private Image _settingsImage;

  private void contextMenuStripGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
  {
  }

  protected override void OnSizeChanged(EventArgs e)
  {
    base.OnSizeChanged(e);
    int rowsPerPage = RowsCountPerGrid(this);
    // A negative count is ignored; a new count redraws the page so it fills the new height.
    if (_rowsPerPage != rowsPerPage && rowsPerPage >= 0)
    {
      SetRowsPerPage(rowsPerPage);
      ShowPage();
    }
  }

  private void C_DataGridView_CurrentCellChanged(object sender, EventArgs e)
  {
    if (CurrentRow != null)
    {
      int index = CurrentRow.Index;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds the settings menu with its three items and the hidden tooltip label, taking texts and
  /// looks from resources, and hooks the grid's current-cell, handle-created and parent-changed
  /// events. The menu items' click handlers are wired in Init.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new Container();
    ComponentResourceManager resources = new ComponentResourceManager(typeof(C_DataGridView));
    this.contextMenuStripGrid = new ContextMenuStrip(this.components);
    this.toolStripMenuItemSave = new ToolStripMenuItem();
    this.toolStripMenuItemLoad = new ToolStripMenuItem();
    this.toolStripMenuItemFactory = new ToolStripMenuItem();
    this.labelToolTip = new Label();
    this.contextMenuStripGrid.SuspendLayout();
    ((ISupportInitialize)this).BeginInit();
    this.SuspendLayout();
    // 
    // contextMenuStripGrid
    // 
    this.contextMenuStripGrid.Items.AddRange(new ToolStripItem[] {
      this.toolStripMenuItemSave,
      this.toolStripMenuItemLoad,
      this.toolStripMenuItemFactory});
    this.contextMenuStripGrid.Name = "contextMenuStrip1";
    resources.ApplyResources(this.contextMenuStripGrid, "contextMenuStripGrid");
    this.contextMenuStripGrid.Opening += new CancelEventHandler(this.contextMenuStripGrid_Opening);
    // 
    // toolStripMenuItemSave
    // 
    this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
    resources.ApplyResources(this.toolStripMenuItemSave, "toolStripMenuItemSave");
    // 
    // toolStripMenuItemLoad
    // 
    this.toolStripMenuItemLoad.Name = "toolStripMenuItemLoad";
    resources.ApplyResources(this.toolStripMenuItemLoad, "toolStripMenuItemLoad");
    // 
    // toolStripMenuItemFactory
    // 
    this.toolStripMenuItemFactory.Name = "toolStripMenuItemFactory";
    resources.ApplyResources(this.toolStripMenuItemFactory, "toolStripMenuItemFactory");
    // 
    // labelToolTip
    // 
    resources.ApplyResources(this.labelToolTip, "labelToolTip");
    this.labelToolTip.Name = "labelToolTip";
    // 
    // C_DataGridView
    // 
    this.ContextMenuStrip = this.contextMenuStripGrid;
    this.CurrentCellChanged += new EventHandler(this.C_DataGridView_CurrentCellChanged);
    this.HandleCreated += new EventHandler(this.C_DataGridView_HandleCreated);
    this.ParentChanged += new EventHandler(this.C_DataGridView_ParentChanged);
    this.contextMenuStripGrid.ResumeLayout(false);
    ((ISupportInitialize)this).EndInit();
    this.ResumeLayout(false);
  }
}

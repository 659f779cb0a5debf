/*
 * Queues exception reports and delivers them one at a time to the license web service's
 * `LogError`, at most six per day. `Send` adds a report to the queue and arms a 1 ms Windows Forms
 * timer. Each timer tick starts a `BackgroundWorker` on the report at the head of the queue, and
 * `Archive` turns that report into DataSet XML and calls the service. When the worker completes, a
 * successful send removes the report, raises the daily counter, saves it to the registry as
 * "ExLog", and re-arms the timer. `Init` reads "ExLog" back, so the limit holds across restarts on
 * the same day. `WaitToSent` pumps messages for up to 15 seconds so the queue can drain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Data;
using Microsoft.Win32;
using System.Reflection;
using Envelomat.WebServiceLicense;
using ServiceModel = System.ServiceModel;
using Threading = System.Threading;
using Forms = System.Windows.Forms;

namespace Envelomat
{

   public class C_ExceptionSender
   {
      public class TException
      {
         private string _messageSource = null;
         private Exception _exception = null;
         private string _data = null;
         public TException(string messageSource, Exception exception, string data)
         {
            _messageSource = messageSource;
            _exception = exception;
            _data = data;
         }

         public string MessageSource { get { return _messageSource; } set { _messageSource = value; } }
         public Exception Exception { get { return _exception; } set { _exception = value; } }
         public string Data { get { return _data; } set { _data = value; } }
      }


      private WebServiceLicenseSoapClient webServiceLicense;
      private string _messageSource;
      private string _inputKey;

      /// <summary>
      /// Read once per instance; if the setting is missing, `new Uri` throws inside `CreateService`
      /// and the endpoint is left as configured.
      /// </summary>
      private string _webServiceUrl = System.Configuration.ConfigurationManager.AppSettings["WebServiceLicenseUrl"];
      private Queue<TException> _queue = new Queue<TException>();
      private Forms.Timer _timer = new Forms.Timer();
      /// <summary>
      /// Day the counter belongs to; `Send` resets the counter when this is not today.
      /// </summary>
      private DateTime _lastDate = DateTime.MinValue;
      /// <summary>
      /// Counts successful sends for `_lastDate`; only `bw_RunWorkerCompleted` increments it.
      /// </summary>
      private int _counter = 0;
      private C_QuasaRo.C_AppInfo.TStatValue _statValue;
      /// <summary>
      /// Set false by `Send`, and set true only after a successful send leaves the queue empty.
      /// </summary>
      private bool _isEmpty = true;

      public bool IsEmpty { get { return _isEmpty; } set { _isEmpty = value; } }

      static string _companyName = Forms.Application.CompanyName;

      public C_ExceptionSender(C_QuasaRo.C_AppInfo.TStatValue statValue)
      {
         _statValue = statValue;
         if (_statValue != null)
         {
            // With statistics available, the hardware id is the key and the source text is a list
            // of key="value" pairs: code, version, machine and id.
            Init(statValue.Hid, string.Format("A=\"{0}\",V=\"{1}\",C=\"{2}\",H=\"{3}\",", statValue.Code, statValue.ApplicationVersion,
               Environment.MachineName, statValue.Hid));

         }
         else
         {
            // Without statistics, the key is built from machine name and OS version, and the
            // source uses product name and version.
            Init(string.Format("{0},{1}", Environment.MachineName, Environment.OSVersion.ToString()),
         string.Format("P=\"{0}\",V=\"{1}\",C=\"{2}\",", Forms.Application.ProductName,
         Forms.Application.ProductVersion, Environment.MachineName));
         }
      }

      public C_ExceptionSender(string inputKey, string messageSource)
      {
         Init(inputKey, messageSource);
      }



      public void Dispose()
      {
      }

      ~C_ExceptionSender()
      {
         WaitToSent();
      }
      public void WaitToSent()
      {
         try
         {
            DateTime now = DateTime.Now;
            // Pumping messages lets the timer tick and worker completion run on this thread; the
            // loop ends when the queue reports empty or after 15 seconds.
            while (_isEmpty == false & now.AddSeconds(15) > DateTime.Now)
            {
               Forms.Application.DoEvents();
            }
         }
         catch { }

      }
      private void Init(string inputKey, string messageSource)
      {
         try
         {
            // The handler is attached here, but the timer only starts when `Send` enables it.
            _timer.Tick += new EventHandler(_timer_Tick);

            _inputKey = inputKey;
            _messageSource = messageSource;
            CreateService();

            try
            {
               // The expected form is "yyMMdd,count"; the count is restored only when the stored
               // day is today, otherwise it stays 0.
               string value = GetUserValueString("ExLog", null);
               if (value != null)
               {
                  string[] values = value.Split(',');
                  if (values.Length >= 2)
                  {
                     string dateString = values[0];
                     // A failed parse sets `_lastDate` to its minimum, so the next `Send` treats
                     // the day as new.
                     if (DateTime.TryParseExact(dateString, "yyMMdd", null, System.Globalization.DateTimeStyles.None, out _lastDate))
                     {
                        if (_lastDate.Date == DateTime.Now.Date)
                        {
                           _counter = Convert.ToInt32(values[1]);
                        }
                        else
                        {
                           _counter = 0;
                        }
                     }
                  }
               }
            }
            catch
            { }

         }
         catch
         { }
      }

      public C_QuasaRo.C_AppInfo.TStatValue StatValue
      {
         get
         {
            return _statValue;
         }
         set
         {
            _statValue = value;
         }
      }

      void _timer_Tick(object sender, EventArgs e)
      {
         try
         {
            // Disabling first keeps a single worker running; the completion handler decides
            // whether to re-arm.
            _timer.Enabled = false;

            if (_queue.Count > 0)
            {
               BackgroundWorker _backgroundWorker = new BackgroundWorker();
               _backgroundWorker.WorkerSupportsCancellation = false;
               _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
               _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
               // `Peek` rather than `Dequeue`: the report stays at the head until a send succeeds,
               // so a failure leaves it for the next tick.
               _backgroundWorker.RunWorkerAsync(_queue.Peek());
            }
         }
         catch
         {
         }
      }

      void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         bool _result = false;
         try
         {
            try
            {
               // A null result, from a failed or skipped `DoWork`, converts to false, which counts
               // as a failed send.
               _result = Convert.ToBoolean(e.Result);
               if (_result == true)
               {
                  _queue.Dequeue();
                  _counter++;
                  // Saving after each success lets `Init` restore today's count in a later run.
                  SetUserValue("ExLog", string.Format("{0},{1}", _lastDate.ToString("yyMMdd"), _counter));
               }
            }
            catch { }
            // With reports left, including a report whose send just failed, the timer fires again
            // after its 1 ms interval.
            _timer.Enabled = _queue.Count > 0;
         }
         catch { }
         finally
         {
            try
            {
               if (_result)
               {
                  // Only updated on success, so after a failure `WaitToSent` keeps waiting until
                  // its 15 second limit.
                  _isEmpty = (_queue.Count <= 0);
               }
            }
            catch { }
         }
      }

      void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
      {
         try
         {
            TException exItem = e.Argument as TException;
            if (exItem != null)
            {
               // Runs on a worker thread; `Archive` catches its own errors and returns false
               // instead.
               e.Result = Archive(exItem.MessageSource, exItem.Exception, exItem.Data);
            }
         }
         catch { }
      }

      private void CreateService()
      {
         try
         {
            webServiceLicense = new WebServiceLicenseSoapClient();
            var urlEndPoint = new Uri(_webServiceUrl);
            webServiceLicense.Endpoint.Address = new ServiceModel.EndpointAddress(urlEndPoint);
         }
         catch { }
      }

      public bool Send(Exception exception, string data = null)
      {
         return Send(_messageSource, exception, data);
      }
      /// <summary>
      /// Returns true whenever today's count is below six, even if the reports sent and queued
      /// already make six and this report is dropped. A new day starts the count again at 0.
      /// </summary>
      public bool Send(string messageSource, Exception exception, string data = null)
      {

         bool result = false;
         try
         {
            // The first call on a new day resets the quota.
            if (_lastDate.Date != DateTime.Now.Date)
            {
               _lastDate = DateTime.Now.Date;
               _counter = 0;
            }
            if (_counter < 6)
            {
               // Queued reports also count toward the six; for example, 4 sent plus 2 queued makes
               // 6, so the report is not added.
               if (_counter + _queue.Count < 6)
               {
                  try
                  {
                     // Culture details are always appended, separated from caller data by a blank
                     // line.
                     string localInfo = string.Format("CU=\"{0}\",CUI=\"{1}\",", Threading.Thread.CurrentThread.CurrentCulture, Threading.Thread.CurrentThread.CurrentUICulture);
                     if (data == null)
                     {
                        data = localInfo;
                     }
                     else
                     {
                        data = data + "\r\n\r\n" + localInfo;
                     }

                     TException exItem = new TException(messageSource, exception, data);
                     _queue.Enqueue(exItem);

                     _isEmpty = false;
                     // A 1 ms interval lets the timer fire on the next message pump, and
                     // `DoEvents` gives it that chance right away.
                     _timer.Interval = 1;
                     _timer.Enabled = true;
                     Forms.Application.DoEvents();
                  }
                  catch
                  { }
               }

               result = true;
            }
         }
         catch { }

         return result;
      }

      public bool Archive(Exception exception, string data = null)
      {
         return Archive(_inputKey, _messageSource, exception, data);
      }
      public bool Archive(string messageSource, Exception exception, string data = null)
      {
         return Archive(_inputKey, messageSource, exception, data);
      }

      /// <summary>
      /// Sends synchronously on the caller's thread, and returns false on any failure, including a
      /// service client that was never created.
      /// </summary>
      public bool Archive(string inputKey, string messageSource, Exception exception, string data = null)
      {
         bool result = false;
         try
         {
            // Both the key and the XML pass through the same encoding with argument 16 before the
            // call.
            string inputKeyEncoded = Global_Fun_Web.UfEncodeStrLen(inputKey, 16);

            string xmlBuffer = ExceptionToXml(messageSource, exception, data);
            string xmlBufferEncoded = Global_Fun_Web.UfEncodeStrLen(xmlBuffer, 16);

            webServiceLicense.LogError(inputKeyEncoded, xmlBufferEncoded);

            result = true;
         }
         catch { }

         return result;
      }

      /// <summary>
      /// Returns null if building or writing the DataSet fails.
      /// </summary>
      protected string ExceptionToXml(string messageSource, Exception ex, string data = null)
      {
         string valueString = null;
         try
         {
            var dataSet = CreateDataSetException(messageSource, ex, data);

            using (StringWriter writer = new System.IO.StringWriter())
            {
               dataSet.WriteXml(writer);
               writer.Flush();
               valueString = writer.ToString();
            }
         }
         catch
         { }

         return valueString;
      }


      public static string GetAppName()
      {
         return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
      }

      /// <summary>
      /// Builds a "DATASET" holding one "TabEx" row; attribute mapping writes Source, Message and
      /// Data as XML attributes of a single element.
      /// </summary>
      private static DataSet CreateDataSetException(string messageSource, Exception exception, string data)
      {
         DataSet dataSet = new DataSet("DATASET");
         try
         {
            // create returned DataTable
            DataTable dataTable = new DataTable("TabEx");
            dataTable.Columns.Add("Source");
            dataTable.Columns.Add("Message");
            dataTable.Columns.Add("Data");


            foreach (DataColumn dataColumn in dataTable.Columns)
            {
               dataColumn.ColumnMapping = MappingType.Attribute;
            }

            {
               // fill dataTable from: Exception
               DataRow rowExport = dataTable.NewRow();
               rowExport["Source"] = messageSource;
               // `ToString` includes type, message, stack trace and inner exceptions; a null
               // exception throws here, and the DataSet is returned without the table.
               rowExport["Message"] = exception.ToString();
               rowExport["Data"] = data;

               dataTable.Rows.Add(rowExport);
               dataSet.Tables.Add(dataTable);
            }
         }
         catch { }

         return dataSet;
      }

      #region  Users

      /// <summary>
      /// A failed read returns an exception object, so the result is then that exception's text
      /// rather than the default.
      /// </summary>
      public static string GetUserValueString(string valueName, string defaultValue)
      {
         string result = defaultValue;

         object value = GetUserValue(valueName, defaultValue);
         if (value != null)
         {
            result = value.ToString();
         }

         return result;
      }

      public static object GetUserValue(string valueName, object defaultValue)
      {
         object result = null;
         try
         {

            string appName = GetAppName();
            // The path is HKCU\Software\<company>\<entry assembly name>\Settings; a missing key
            // yields the default.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");
            if (key != null)
            {
               result = key.GetValue(valueName, defaultValue);
               key.Close();
            }
            else
            {
               result = defaultValue;
            }

         }
         catch (Exception ex)
         {
            result = ex;
         }
         return result;
      }

      /// <summary>
      /// Returns null on success and the caught exception on failure; a null value deletes the
      /// entry, which throws if it does not exist.
      /// </summary>
      public static Exception SetUserValue(string valueName, object value)
      {
         Exception ex = null;
         try
         {
            string appName = GetAppName();
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");
            if (value != null)
            {
               key.SetValue(valueName, value);
            }
            else
            {
               key.DeleteValue(valueName);
            }
            key.Close();

         }
         catch (Exception exception)
         {
            ex = exception;
         }
         return ex;
      }

      #endregion

   }
}

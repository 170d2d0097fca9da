using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using CALVITRA.Deployment.DataContracts;

namespace CALVITRA.Deployment
{
	public class ProcessDeploymentEngine
	{
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Touching this class creates the scheduler with the configured interval and enables
		/// starting.
		/// </summary>
		private static readonly DeploymentQueueScheduler _scheduler = DeploymentQueueScheduler.GetInstance();
		private static readonly object _lock = new object();
		private static ProcessDeploymentEngine _processDeploymentEngine;

		private static readonly string _cacheDirectory = string.Format("{0}\\cache", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

		/// <summary>
		/// Location of the cache directory.
		/// </summary>
		public static string CacheDirectory
		{
			get { return _cacheDirectory; }
		}

		/// <summary>
		/// Singleton implemenation of the ProcessDeploymentEngine
		/// </summary>
		/// <returns>An instance of the ProcessDeploymentEngine</returns>
		public static ProcessDeploymentEngine GetInstance()
		{
			return _processDeploymentEngine ?? (_processDeploymentEngine = new ProcessDeploymentEngine());
		}

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		private ProcessDeploymentEngine()
		{
			// Subscribed before the timer starts so that the first tick has a handler.
			_scheduler.TaskToRun += SchedulerOnTaskToRun;
			_scheduler.StartScheduler();
			try
			{
				// create the cache dir for this exe
				if (!Directory.Exists(_cacheDirectory))
					Directory.CreateDirectory(_cacheDirectory);
			}
			catch (Exception ex)
			{
				_logger.Error("unable to create each dir", ex);
			}
		}
		#endregion

		#region Event Handlers

		private static void SchedulerOnTaskToRun(object sender, EventArgs eventArgs)
		{
			GetDeploymentHistoryDataFromCache();
		}
		#endregion

		private static void GetDeploymentHistoryDataFromCache()
		{
			lock (_lock)
			{

				try
				{
					// The timer is stopped while a pass runs, and every exit below starts it
					// again, so ticks don't pile up behind the lock.
					_scheduler.StopScheduler();

					//determine how many records to read
					var cacheFolder = new DirectoryInfo(_cacheDirectory);
					var dataFiles = cacheFolder.GetFiles("*.bin");

					//No data to process no need to continue
					if (dataFiles.Length == 0 || DeploymentHistoryProcessing.GetCurrentScheduledTaskCount() >= DeploymentHistoryProcessing.MaxThreadsAllowed)
					{
						_scheduler.StartScheduler();
						return;
					}

					_logger.DebugFormat("Get Deployment History Data From Cache");
					// For example, with MaxThreadsAllowed 4, one task running and 10 files, this
					// pass reads 3 files and the rest wait for later ticks.
					var maxQueueRecords = DeploymentHistoryProcessing.MaxThreadsAllowed - DeploymentHistoryProcessing.GetCurrentScheduledTaskCount();
					var threadsToStart = dataFiles.Length < maxQueueRecords ? dataFiles.Length : maxQueueRecords;
					_logger.Debug("MaxQueueRecords Read:" + threadsToStart);
					for (var i = 0; i < threadsToStart; i++)
					{
						//read each record from the cache dir.
						var fileInfo = dataFiles[i];
						var ser = new BinaryFormatter { Binder = new CacheSerializationBinder() };
						try
						{
							using (Stream stream = new FileStream(fileInfo.FullName, FileMode.Open))
							{
								var eCMDeploymentHistory = (ECMDeploymentHistory)ser.Deserialize(stream);
								//Process Data Contract
								var processing = new DeploymentHistoryProcessing();
								processing.ProcessDeploymentHistory(eCMDeploymentHistory);
							}

							// Deleted only after processing returns without throwing.
							File.Delete(fileInfo.FullName);
						}
						catch (IOException)
						{
							_logger.Warn("File in use." + fileInfo.FullName);
						}
						catch (Exception ex)
						{
							// A file that can't be read as a record, whatever the error, is set
							// aside: the .bad suffix takes it out of the *.bin match so it isn't
							// read again.
							_logger.Error(ex);
							File.Move(fileInfo.FullName, string.Format("{0}.bad", fileInfo.FullName));
						}
					}

					_scheduler.StartScheduler();
				}
				catch (Exception exception)
				{
					_logger.Error(exception);
					//schedule time to check.
					_scheduler.StartScheduler();
				}
			}
		}

		/// <summary>
		/// Restricts cache file deserialization to the data contract types and basic framework types.
		/// </summary>
		private sealed class CacheSerializationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Allows the data contract assembly, plus mscorlib types directly in System or
				// under System.Collections.Generic, except System.DelegateSerializationHolder.
				// Generic names are cut at ` or [, so List`1[[...]] is checked as
				// System.Collections.Generic.List.
				var simpleName = new AssemblyName(assemblyName).Name;
				var rootName = typeName.Split('`', '[')[0];
				var allowed = simpleName == typeof(ECMDeploymentHistory).Assembly.GetName().Name
					|| (simpleName == "mscorlib"
						&& rootName != "System.DelegateSerializationHolder"
						&& (rootName.StartsWith("System.Collections.Generic.") || rootName.LastIndexOf('.') == "System".Length));
				if (!allowed)
					throw new SerializationException("Type not allowed in cache file: " + typeName);
				return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
			}
		}

	}
}

/*
 * Base class for the change-tracking classes: it builds and saves change-tracking rows, diffs two
 * objects of the same type by reflection, and copies same-named properties from one object to
 * another. CompareObjects produces column, old-value and new-value entries, which callers pass on
 * to LogChangeTrackingInfo; that method saves each row through the instance's repository. Every
 * public method except Dispose catches and logs its own exceptions rather than throwing. The
 * repository belongs to the instance and is released by Dispose, while the logger and the session
 * dictionary are static and shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVITRA.Entities.Models;
using CALVITRA.Entities.Repositories;
using log4net;

namespace CALVITRA.Deployment
{
   public  class Common : IDisposable
    {
        public DeploymentHistoryRepository _DeploymentHistoryRepository = new DeploymentHistoryRepository();
        public static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static and concurrent, so its entries are shared by every instance and can be read and
        /// written from several threads.
        /// </summary>
        public static ConcurrentDictionary<Guid, DeploymentState> _DeploymentSession = new ConcurrentDictionary<Guid, DeploymentState>();
        /// <summary>
        /// Optional values default to null and are stored as given. Each call gets a new
        /// ChangeTrackingId and is saved at once; a failed save is logged and the caller carries
        /// on, so the row is lost with only the log entry to show for it.
        /// </summary>
        public void LogChangeTrackingInfo(Guid deploymentId, Guid conceptId, string conceptName, Guid siteId, string siteName, string siteNumber,
            DateTime deploymentDate, string deploymentReason, string deploymentUserName, DateTime effectiveDate, string description, 
            Guid? calvitraId = null, int? number = null, int? alternateNumber = null,
            string newValue = null, string originalValue = null, string sourceColumn = null, string sourceTable = null)
        {
            try
            {
                ECM_Deployment_History_ChangeTracking objChanges = new ECM_Deployment_History_ChangeTracking
                {
                    ChangeTrackingId = Guid.NewGuid(),
                    AlternateNumber = alternateNumber,
                    ConceptName = conceptName,
                    DeploymentId = deploymentId,
                    ConceptId = conceptId,
                    DeploymentDate = deploymentDate,
                    DeploymentReason = deploymentReason,
                    DeploymentUserName = deploymentUserName,
                    Description = description,
                    EffectiveDate = effectiveDate,
                    CalvitraId = calvitraId,
                    NewValue = newValue,
                    Number = number,
                    OriginalValue = originalValue,
                     SiteId = siteId, 
                    SiteName = siteName, 
                    SiteNumber = siteNumber, 
                    SourceColumn = sourceColumn,
                    SourceTable = sourceTable  };
                _DeploymentHistoryRepository.SaveChangeTrackingData(objChanges);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        /// <summary>
        /// Returns an empty list when either object is null, null when reflection or a getter
        /// throws, and otherwise one entry per differing property. Properties are read from
        /// typeof(T), not the runtime type, so members found only on a derived type are not
        /// compared.
        /// </summary>
        public IEnumerable<ChangeTrackingInfo> CompareObjects<T>(T current, T previous) where T : class
        {
            try
            {
                List<ChangeTrackingInfo> results = new List<ChangeTrackingInfo>();
                if (current != null && previous != null)
                {
                    Type changedType = typeof(T);

                    foreach (var pi in changedType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        // Guid, byte[] and interface-typed properties are skipped, so a change in
                        // any Guid-typed property is never reported.
                        if (pi.PropertyType == typeof(Guid) || pi.PropertyType == typeof(byte[]) || pi.PropertyType.IsInterface)
                        { }
                        else
                        {
                            object selfValue = changedType.GetProperty(pi.Name).GetValue(current, null);
                            object toValue = changedType.GetProperty(pi.Name).GetValue(previous, null);

                            // A property that is null on both objects is not reported; a value
                            // cleared to null is, with an empty string as its new value.
                            if (selfValue != null || toValue != null)
                            {
                                // The != compares references, which boxed value types never share,
                                // so Equals decides: two boxed CellNumber values of 3 are
                                // different objects, but Equals returns true and nothing is
                                // reported.
                                if (selfValue != toValue && (selfValue == null || !selfValue.Equals(toValue)))
                                {
                                    var sourceColumn = pi.Name != null ? pi.Name : "";
                                    // Values are stored as their ToString text, so the number 3
                                    // becomes "3".
                                    var newValue = selfValue != null ? selfValue.ToString() : "";
                                    var oldValue = toValue != null ? toValue.ToString() : "";

                                    ChangeTrackingInfo objChanges = new ChangeTrackingInfo { SourceColumn = sourceColumn, NewValue = newValue, OldValue = oldValue };
                                    results.Add(objChanges);
                                }
                            }
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Copies into each target property the value of the source property with exactly the same
        /// name, matched case-sensitively and without checking types.
        /// </summary>
        public void LoadEntityModelFromDataContract(object source, object target)
        {

            try
            {
                var sourceType = source.GetType();
                IList<System.Reflection.PropertyInfo> sourceProperties = new List<System.Reflection.PropertyInfo>(sourceType.GetProperties());

                var destType = target.GetType();
                IList<System.Reflection.PropertyInfo> destProperties = new List<System.Reflection.PropertyInfo>(destType.GetProperties());

                foreach (var dProperty in destProperties)
                {
                    System.Reflection.PropertyInfo matchedProperty = null;

                    foreach (var sProperty in sourceProperties)
                    {
                        if (sProperty.Name == dProperty.Name)
                        {
                            matchedProperty = sProperty;
                            break;
                        }
                    }

                    // set the property dynamically if there is a matched property available
                    if (matchedProperty != null)
                    {
                        // A property that cannot be set, because of a type mismatch or a missing
                        // setter, is logged and skipped, and the remaining properties are still
                        // copied.
                        try
                        {
                            // get the value from source object's matched property
                            var sourceValue = matchedProperty.GetValue(source, null);

                            // set the value to the target object's destination property
                            dProperty.SetValue(target, sourceValue, null);
                        }
                        catch (Exception exx)
                        {
                            _logger.Error(exx);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null source or target throws at GetType and lands here, so nothing is copied.
                _logger.Error(ex);
            }

        }

        public void Dispose()
        {
            // Only the repository is released; the static logger and session dictionary outlive
            // the instance.
            _DeploymentHistoryRepository.Dispose();

        }
    }
}

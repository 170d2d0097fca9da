using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
  /// <summary>
  /// The purpose of this data contract is to manage 
  /// the ECMDeploymentHistoryCellOptionGroups data container
  /// </summary>
  [Serializable]
  [DataContract]
  public class ECMDeploymentHistoryCellOptionGroups
  {
    /// <summary>
    /// This link pairs a cell with an option group by DeploymentOptionGroupId and also embeds the
    /// group object. The id and the object are set separately, so either can be present without the
    /// other.
    /// </summary>
    Guid fDeploymentOptionGroupId;
    Guid fDeploymentCellId;
    ECMDeploymentHistoryOptionGroup fECMDeploymentHistoryOptionGroup;

    /// <summary>
    /// DeploymentOptionGroupId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCellOptionGroups data container Site DeploymentOptionGroupId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentOptionGroupId
    {
      get { return fDeploymentOptionGroupId; }
      set { fDeploymentOptionGroupId = value; }
    }

    /// <summary>
    /// DeploymentCellId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCellOptionGroups data container Site DeploymentCellId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentCellId
    {
      get { return fDeploymentCellId; }
      set { fDeploymentCellId = value; }
    }

    /// <summary>
    /// ECMDeploymentHistoryOptionGroup
    /// 
    /// The purpose of this data member is to provide the
    /// ECMDeploymentHistoryOptionGroup which is part of a
    /// ECMDeploymentHistoryCellOptionGroups container
    /// </summary>
    [DataMember]
    public ECMDeploymentHistoryOptionGroup ECMDeploymentHistoryOptionGroup
    {
      // The embedded group is null unless assigned, and a deserialized message that omits it also
      // leaves it null.
      get { return fECMDeploymentHistoryOptionGroup; }
      set { fECMDeploymentHistoryOptionGroup = value; }
    }
  }
}

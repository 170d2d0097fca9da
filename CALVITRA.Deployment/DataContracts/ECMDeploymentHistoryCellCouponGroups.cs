using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
  /// <summary>
  /// The purpose of this data contract is to manage 
  /// the ECMDeploymentHistoryCellCouponGroups data container
  /// </summary>
  [Serializable]
  [DataContract]
  public class ECMDeploymentHistoryCellCouponGroups
  {
    /// <summary>
    /// This link pairs a cell with a coupon group by id and also embeds the group object. The
    /// embedded group carries its own DeploymentCouponGroupId, and nothing here keeps the two ids
    /// equal.
    /// </summary>
    Guid fDeploymentCouponGroupId;
    Guid fDeploymentCellId;
    ECMDeploymentHistoryCouponGroup fECMDeploymentHistoryCouponGroup;

    /// <summary>
    /// DeploymentCouponGroupId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCellCouponGroups data container Site DeploymentCouponGroupId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentCouponGroupId
    {
      get { return fDeploymentCouponGroupId; }
      set { fDeploymentCouponGroupId = value; }
    }

    /// <summary>
    /// DeploymentCellId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCellCouponGroups data container Site DeploymentCellId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentCellId
    {
      get { return fDeploymentCellId; }
      set { fDeploymentCellId = value; }
    }

    /// <summary>
    /// ECMDeploymentHistoryCouponGroup
    /// 
    /// The purpose of this data member is to provide the
    /// ECMDeploymentHistoryCouponGroup which is part of a
    /// ECMDeploymentHistoryCellCouponGroups container
    /// </summary>
    [DataMember]
    public ECMDeploymentHistoryCouponGroup ECMDeploymentHistoryCouponGroup
    {
      // The embedded group is null unless assigned, even when DeploymentCouponGroupId is set.
      // Readers must test it before use.
      get { return fECMDeploymentHistoryCouponGroup; }
      set { fECMDeploymentHistoryCouponGroup = value; }
    }
  }
}

using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
  /// <summary>
  /// The purpose of this data contract is to manage 
  /// the ECMDeploymentHistoryCouponGroup data container
  /// </summary>
  [Serializable]
  [DataContract]
  public class ECMDeploymentHistoryCouponGroup
  {
    /// <summary>
    /// DeploymentCouponGroupId is the key that the cell-to-coupon-group link refers to. CouponId is
    /// a separate id, and both default to Guid.Empty when never assigned.
    /// </summary>
    Guid fDeploymentCouponGroupId;
    Guid fCouponId;
    string fType;
    /// <summary>
    /// ScreenNumber, MajorCategory and MinorCategory are strings here, while the cell keeps
    /// MajorCategory and MinorCategory as int?. Comparing the two needs a conversion, and a null or
    /// non-numeric string has no int counterpart.
    /// </summary>
    string fScreenNumber;
    /// <summary>
    /// Members is a single string. This class defines no separator or format for it and passes the
    /// text through unchanged.
    /// </summary>
    string fMembers;
    string fMajorCategory;
    string fMinorCategory;

    /// <summary>
    /// DeploymentCouponGroupId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site DeploymentCouponGroupId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentCouponGroupId
    {
      get { return fDeploymentCouponGroupId; }
      set { fDeploymentCouponGroupId = value; }
    }

    /// <summary>
    /// CouponId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site CouponId member value
    /// </summary>
    [DataMember]
    public Guid CouponId
    {
      get { return fCouponId; }
      set { fCouponId = value; }
    }

    /// <summary>
    /// Type
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site Type member value
    /// </summary>
    [DataMember]
    public string Type
    {
      get { return fType; }
      set { fType = value; }
    }

    /// <summary>
    /// ScreenNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site ScreenNumber member value
    /// </summary>
    [DataMember]
    public string ScreenNumber
    {
      get { return fScreenNumber; }
      set { fScreenNumber = value; }
    }

    /// <summary>
    /// Members
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site Members member value
    /// </summary>
    [DataMember]
    public string Members
    {
      get { return fMembers; }
      set { fMembers = value; }
    }

    /// <summary>
    /// MajorCategory
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site MajorCategory member value
    /// </summary>
    [DataMember]
    public string MajorCategory
    {
      get { return fMajorCategory; }
      set { fMajorCategory = value; }
    }

    /// <summary>
    /// MinorCategory
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCouponGroup data container Site MinorCategory member value
    /// </summary>
    [DataMember]
    public string MinorCategory
    {
      get { return fMinorCategory; }
      set { fMinorCategory = value; }
    }
  }
}

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace CALVITRA.Deployment.DataContracts
{
  /// <summary>
  /// The purpose of this data contract is to manage 
  /// the ECMDeploymentHistory data container
  /// </summary>
  [Serializable]
  [DataContract]
  public class ECMDeploymentHistory
  {
    /// <summary>
    /// Only the properties marked DataMember travel through the DataContractSerializer, under their
    /// property names. Binary serialization through [Serializable] writes these private fields by
    /// their own names, so renaming either a field or a property changes a wire format.
    /// </summary>
    Guid fDeploymentId;
    DateTime fDeploymentDate;
    /// <summary>
    /// DeploymentDate and EffectiveDate are separate values and nothing here orders them. A record
    /// whose dates were never assigned carries DateTime.MinValue, not null, because the type is not
    /// nullable.
    /// </summary>
    DateTime fEffectiveDate;
    /// <summary>
    /// A user id that was never set is Guid.Empty, and that looks the same on the wire as an id
    /// deliberately left empty.
    /// </summary>
    Guid fDeploymentUserId;
    string fDeploymentUserName;
    string fDeploymentType;
    string fDeploymentReason;
    /// <summary>
    /// SiteNumber holds a single site while TotalSitesDeployed is a count kept on its own. Nothing
    /// here ties the count to the site number or to the length of any list below.
    /// </summary>
    string fSiteNumber;
    int fTotalSitesDeployed;
    /// <summary>
    /// No constructor creates these lists, so each stays null until assigned. A deserialized
    /// message that omits one also leaves it null, so readers must test for null before iterating.
    /// </summary>
    List<ECMDeploymentHistorySiteOrderScreens> fECMDeploymentHistorySiteOrderScreens;
    List<ECMDeploymentHistorySiteMenus>        fECMDeploymentHistorySiteMenus;
    List<ECMDeploymentHistorySiteMenuItems>    fECMDeploymentHistorySiteMenuItems;
    List<ECMDeploymentHistorySiteItemUpdates>  fECMDeploymentHistorySiteItemUpdates;
    List<ECMDeploymentHistorySiteTaxRates>     fECMDeploymentHistorySiteTaxRates;

    /// <summary>
    /// DeploymentId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentId
    {
      get { return fDeploymentId; }
      set { fDeploymentId = value; }
    }

    /// <summary>
    /// DeploymentDate
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentDate member value
    /// </summary>
    [DataMember]
    public DateTime DeploymentDate
    {
      get { return fDeploymentDate; }
      set { fDeploymentDate = value; }
    }

    /// <summary>
    /// EffectiveDate
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site EffectiveDate member value
    /// </summary>
    [DataMember]
    public DateTime EffectiveDate
    {
      get { return fEffectiveDate; }
      set { fEffectiveDate = value; }
    }

    /// <summary>
    /// DeploymentUserId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentUserId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentUserId
    {
      get { return fDeploymentUserId; }
      set { fDeploymentUserId = value; }
    }

    /// <summary>
    /// DeploymentUserName
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentUserName member value
    /// </summary>
    [DataMember]
    public string DeploymentUserName
    {
      get { return fDeploymentUserName; }
      set { fDeploymentUserName = value; }
    }

    /// <summary>
    /// DeploymentType
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentType member value
    /// </summary>
    [DataMember]
    public string DeploymentType
    {
      get { return fDeploymentType; }
      set { fDeploymentType = value; }
    }

    /// <summary>
    /// DeploymentReason
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site DeploymentReason member value
    /// </summary>
    [DataMember]
    public string DeploymentReason
    {
      get { return fDeploymentReason; }
      set { fDeploymentReason = value; }
    }

    /// <summary>
    /// SiteNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site SiteNumber member value
    /// </summary>
    [DataMember]
    public string SiteNumber
    {
      get { return fSiteNumber; }
      set { fSiteNumber = value; }
    }

    /// <summary>
    /// TotalSitesDeployed
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistory data container Site TotalSitesDeployed member value
    /// </summary>
    [DataMember]
    public int TotalSitesDeployed
    {
      get { return fTotalSitesDeployed; }
      set { fTotalSitesDeployed = value; }
    }

    /// <summary>
    /// ECMDeploymentHistorySiteOrderScreens
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistorySiteOrderScreens which is part of a
    /// ECMDeploymentHistory container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistorySiteOrderScreens> ECMDeploymentHistorySiteOrderScreens
    {
      // The getter hands back the stored list itself, so a caller that adds or removes entries
      // changes this record directly.
      get { return fECMDeploymentHistorySiteOrderScreens; }
      set { fECMDeploymentHistorySiteOrderScreens = value; }
    }

    /// <summary>
    /// ECMDeploymentHistorySiteMenus
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistorySiteMenus which is part of a
    /// ECMDeploymentHistory container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistorySiteMenus> ECMDeploymentHistorySiteMenus
    {
      get { return fECMDeploymentHistorySiteMenus; }
      set { fECMDeploymentHistorySiteMenus = value; }
    }

    /// <summary>
    /// ECMDeploymentHistorySiteMenuItems
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistorySiteMenuItems which is part of a
    /// ECMDeploymentHistory container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistorySiteMenuItems> ECMDeploymentHistorySiteMenuItems
    {
      get { return fECMDeploymentHistorySiteMenuItems; }
      set { fECMDeploymentHistorySiteMenuItems = value; }
    }

    /// <summary>
    /// ECMDeploymentHistorySiteItemUpdates
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistorySiteItemUpdates which is part of a
    /// ECMDeploymentHistory container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistorySiteItemUpdates> ECMDeploymentHistorySiteItemUpdates
    {
      get { return fECMDeploymentHistorySiteItemUpdates; }
      set { fECMDeploymentHistorySiteItemUpdates = value; }
    }

    /// <summary>
    /// ECMDeploymentHistorySiteTaxRates
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistorySiteTaxRates which is part of a
    /// ECMDeploymentHistory container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistorySiteTaxRates> ECMDeploymentHistorySiteTaxRates
    {
      get { return fECMDeploymentHistorySiteTaxRates; }
      set { fECMDeploymentHistorySiteTaxRates = value; }
    }
  }
}

/*
 * Holds one option group record: Guid keys, nullable numbers, a text Cells field, and a cell
 * collection that the constructor starts empty so new instances never begin with null.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
  public class ECM_Deployment_History_OptionGroup
  {
    public ECM_Deployment_History_OptionGroup()
    {
      ECM_Deployment_History_Cell = new List<ECM_Deployment_History_Cell>();
    }

    public Guid DeploymentOptionGroupId { get; set; }
    public Guid ButtonModifierId { get; set; }
    public int? Type { get; set; }
    public int? ScreenNumber { get; set; }
    public string Cells { get; set; }

    public virtual ICollection<ECM_Deployment_History_Cell> ECM_Deployment_History_Cell { get; set; }
  }
}

/*
 * Keeps a tax rate as deployed: its history id, source rate id, optional tier, number, name,
 * description, rate, and the sites it reached.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_TaxRate
    {
        public ECM_Deployment_History_TaxRate()
        {
            // A new rate starts with an empty site list, so sites can be added without a null
            // check.
            this.ECM_Deployment_History_Site_TaxRates = new List<ECM_Deployment_History_Site_TaxRates>();
        }

        public System.Guid DeploymentTaxRateId { get; set; }
        public System.Guid TaxRateId { get; set; }
        public Nullable<System.Guid> TaxRateTierId { get; set; }
        public Nullable<int> TaxRateNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Rate may be null, so readers must handle a missing value rather than assume zero.
        /// </summary>
        public Nullable<decimal> Rate { get; set; }
        public virtual ICollection<ECM_Deployment_History_Site_TaxRates> ECM_Deployment_History_Site_TaxRates { get; set; }
    }
}

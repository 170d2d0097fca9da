/*
 * Describes one order screen in deployment history and holds its cells as a list of
 * ECMDeploymentHistoryOrderScreenCells. Serializing a screen therefore serializes every entry in
 * that list as well.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistoryOrderScreen
    {
        [DataMember]
        public Guid DeploymentOrderScreenId { get; set; }
        [DataMember]
        public Guid ScreenId { get; set; }
        /// <summary>
        /// Unlike the menu's settings, ScreenNumber and NumberOfColumns are non-nullable, so an
        /// unset value reads as 0.
        /// </summary>
        [DataMember]
        public int ScreenNumber { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public int NumberOfColumns { get; set; }
        [DataMember]
        public string OptionScreen { get; set; }
        [DataMember]
        public string ShowQuantityButtons { get; set; }
        [DataMember]
        public string PrepSequenceScreen { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null until assigned and callers should check it
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<ECMDeploymentHistoryOrderScreenCells> ECMDeploymentHistoryOrderScreenCells { get; set; }
    }
}

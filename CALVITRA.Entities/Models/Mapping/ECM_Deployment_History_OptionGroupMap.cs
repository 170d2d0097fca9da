/*
 * Maps the ECM_Deployment_History_OptionGroup entity onto the dbo table
 * ECM.Deployment.History.OptionGroup, with DeploymentOptionGroupId as the key and explicit column
 * names.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_OptionGroupMap : EntityTypeConfiguration<ECM_Deployment_History_OptionGroup>
    {
        public ECM_Deployment_History_OptionGroupMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentOptionGroupId);

            // Properties
            this.Property(t => t.DeploymentOptionGroupId);

            this.Property(t => t.ButtonModifierId);

            this.Property(t => t.Type);

            this.Property(t => t.ScreenNumber);

            // Cells is the only length-limited property in this entity; a value over 255
            // characters fails EF validation on save.
            this.Property(t => t.Cells)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.OptionGroup", "dbo");
            this.Property(t => t.DeploymentOptionGroupId).HasColumnName("DeploymentOptionGroupId");
            this.Property(t => t.ButtonModifierId).HasColumnName("ButtonModifierId");
            this.Property(t => t.Type).HasColumnName("Type");
            this.Property(t => t.ScreenNumber).HasColumnName("ScreenNumber");
            this.Property(t => t.Cells).HasColumnName("Cells");
        }
    }
}

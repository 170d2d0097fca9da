/*
 * Configures how Entity Framework 6 Code First maps the ECM_Deployment_History_MenuItem entity to
 * a SQL table, using the fluent API in System.Data.Entity.ModelConfiguration. All of the work
 * happens in the constructor, which EF reads once when it builds the model. The constructor
 * declares the primary key, caps the length of the text columns, and then binds each property to a
 * column in a table in the dbo schema. Nothing here runs per query or per save. The settings only
 * shape the model and the validation EF applies when entities are saved.
 */
using System.Data.Entity.ModelConfiguration;

namespace CALVITRA.Entities.Models.Mapping
{
    /// <summary>
    /// Subclassing EntityTypeConfiguration ties every fluent call below to
    /// ECM_Deployment_History_MenuItem. The mapping takes effect only once an instance is
    /// registered with the model builder.
    /// </summary>
    public class ECM_Deployment_History_MenuItemMap : EntityTypeConfiguration<ECM_Deployment_History_MenuItem>
    {
        /// <summary>
        /// The configuration steps can run in any order because EF merges them into one entity
        /// mapping. Calling Property twice for the same member, as the column section does, adds to
        /// that member's configuration rather than replacing it.
        /// </summary>
        public ECM_Deployment_History_MenuItemMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentMenuItemId);

            // Properties
            this.Property(t => t.DeploymentMenuItemId);
            // Property calls without a facet after them change nothing. EF's conventions already
            // map public properties, so these lines just list the columns explicitly.
            this.Property(t => t.ItemId);
            this.Property(t => t.ItemNumber);

            // Both description fields get a 255-character limit. With EF's default validation on
            // SaveChanges, a 256-character Description is rejected before any SQL is sent. If EF
            // generates the database, the limit also sets the column size.
            this.Property(t => t.Description)
                .HasMaxLength(255);

            this.Property(t => t.ExtendedDescription)
                .HasMaxLength(255);

            this.Property(t => t.ReportSequence);

            this.Property(t => t.AlternateItemNumber);

            this.Property(t => t.MasterItem);

            this.Property(t => t.MajorCategory);

            this.Property(t => t.MinorCategory);

            // HasMaxLength exists only for string and binary properties, so the four tax flags are
            // such values limited to one character. A value like "YN" fails validation on save.
            this.Property(t => t.TaxFlag1)
                .HasMaxLength(1);

            this.Property(t => t.TaxFlag2)
                .HasMaxLength(1);

            this.Property(t => t.TaxFlag3)
                .HasMaxLength(1);

            this.Property(t => t.TaxFlag4)
                .HasMaxLength(1);

            this.Property(t => t.Barcode)
                .HasMaxLength(255);

            this.Property(t => t.PrepMins);

            // CostFromRecipe gets the same one-character limit as the tax and discount flags.
            this.Property(t => t.CostFromRecipe)
                .HasMaxLength(1);

            this.Property(t => t.Cost);

            this.Property(t => t.Covers);

            this.Property(t => t.Points);

            // The same one-character limit is repeated for all fifteen discount flags. A new flag
            // needs its own entry here and its own column mapping further down.
            this.Property(t => t.DiscountFlag1)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag2)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag3)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag4)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag5)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag6)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag7)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag8)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag9)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag10)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag11)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag12)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag13)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag14)
                .HasMaxLength(1);

            this.Property(t => t.DiscountFlag15)
                .HasMaxLength(1);

            // The start and end dates get no facets, so EF's defaults for their types apply.
            this.Property(t => t.StartDate);

            this.Property(t => t.EndDate);

            // The ten price fields carry no precision or scale settings, so their storage follows
            // EF's conventions for whatever type each property has.
            this.Property(t => t.Price1);

            this.Property(t => t.Price2);

            this.Property(t => t.Price3);

            this.Property(t => t.Price4);

            this.Property(t => t.Price5);

            this.Property(t => t.Price6);

            this.Property(t => t.Price7);

            this.Property(t => t.Price8);

            this.Property(t => t.Price9);

            this.Property(t => t.Price10);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.MenuItem", "dbo");
            // Because ToTable receives the schema separately, the whole dotted string is the table
            // name, producing [dbo].[ECM.Deployment.History.MenuItem] rather than a schema split
            // at the dots. Every column name below matches its property name exactly. Changing one
            // string remaps that column without renaming the property.
            this.Property(t => t.DeploymentMenuItemId).HasColumnName("DeploymentMenuItemId");
            this.Property(t => t.ItemId).HasColumnName("ItemId");
            this.Property(t => t.ItemNumber).HasColumnName("ItemNumber");
            this.Property(t => t.Description).HasColumnName("Description");
            this.Property(t => t.ExtendedDescription).HasColumnName("ExtendedDescription");
            this.Property(t => t.ReportSequence).HasColumnName("ReportSequence");
            this.Property(t => t.AlternateItemNumber).HasColumnName("AlternateItemNumber");
            this.Property(t => t.MasterItem).HasColumnName("MasterItem");
            this.Property(t => t.MajorCategory).HasColumnName("MajorCategory");
            this.Property(t => t.MinorCategory).HasColumnName("MinorCategory");
            this.Property(t => t.TaxFlag1).HasColumnName("TaxFlag1");
            this.Property(t => t.TaxFlag2).HasColumnName("TaxFlag2");
            this.Property(t => t.TaxFlag3).HasColumnName("TaxFlag3");
            this.Property(t => t.TaxFlag4).HasColumnName("TaxFlag4");
            this.Property(t => t.Barcode).HasColumnName("Barcode");
            this.Property(t => t.PrepMins).HasColumnName("PrepMins");
            this.Property(t => t.CostFromRecipe).HasColumnName("CostFromRecipe");
            this.Property(t => t.Cost).HasColumnName("Cost");
            this.Property(t => t.Covers).HasColumnName("Covers");
            this.Property(t => t.Points).HasColumnName("Points");
            this.Property(t => t.DiscountFlag1).HasColumnName("DiscountFlag1");
            this.Property(t => t.DiscountFlag2).HasColumnName("DiscountFlag2");
            this.Property(t => t.DiscountFlag3).HasColumnName("DiscountFlag3");
            this.Property(t => t.DiscountFlag4).HasColumnName("DiscountFlag4");
            this.Property(t => t.DiscountFlag5).HasColumnName("DiscountFlag5");
            this.Property(t => t.DiscountFlag6).HasColumnName("DiscountFlag6");
            this.Property(t => t.DiscountFlag7).HasColumnName("DiscountFlag7");
            this.Property(t => t.DiscountFlag8).HasColumnName("DiscountFlag8");
            this.Property(t => t.DiscountFlag9).HasColumnName("DiscountFlag9");
            this.Property(t => t.DiscountFlag10).HasColumnName("DiscountFlag10");
            this.Property(t => t.DiscountFlag11).HasColumnName("DiscountFlag11");
            this.Property(t => t.DiscountFlag12).HasColumnName("DiscountFlag12");
            this.Property(t => t.DiscountFlag13).HasColumnName("DiscountFlag13");
            this.Property(t => t.DiscountFlag14).HasColumnName("DiscountFlag14");
            this.Property(t => t.DiscountFlag15).HasColumnName("DiscountFlag15");
            this.Property(t => t.StartDate).HasColumnName("StartDate");
            this.Property(t => t.EndDate).HasColumnName("EndDate");
            this.Property(t => t.Price1).HasColumnName("Price1");
            this.Property(t => t.Price2).HasColumnName("Price2");
            this.Property(t => t.Price3).HasColumnName("Price3");
            this.Property(t => t.Price4).HasColumnName("Price4");
            this.Property(t => t.Price5).HasColumnName("Price5");
            this.Property(t => t.Price6).HasColumnName("Price6");
            this.Property(t => t.Price7).HasColumnName("Price7");
            this.Property(t => t.Price8).HasColumnName("Price8");
            this.Property(t => t.Price9).HasColumnName("Price9");
            // Price10 is the last mapped column. Any property not listed still maps by convention
            // to a column with its own name.
            this.Property(t => t.Price10).HasColumnName("Price10");
        }
    }
}

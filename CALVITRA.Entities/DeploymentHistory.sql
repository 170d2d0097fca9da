-- Schema of the deployment history database, for SQLite (the replacement for SQL Server here).
-- Table and column names are those of the Entity Framework mappings in src/Mapping; the SQLite
-- provider drops the "dbo" schema. Make the database file with:
--   sqlite3 DeploymentHistory.db < DeploymentHistory.sql
-- ON DELETE CASCADE takes effect when the connection sets "foreign keys=true".

CREATE TABLE "ECM.Deployment.History" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentDate" datetime NOT NULL,
    "EffectiveDate" datetime NOT NULL,
    "DeploymentUserId" uniqueidentifier NOT NULL,
    "DeploymentUserName" nvarchar(255),
    "DeploymentType" nvarchar(255),
    "DeploymentReason" ntext,
    PRIMARY KEY ("DeploymentId")
);

CREATE TABLE "ECM.Deployment.History.Cell" (
    "DeploymentCellId" uniqueidentifier NOT NULL,
    "ButtonId" uniqueidentifier NOT NULL,
    "CellNumber" int,
    "CellName" nvarchar(50),
    "InventoryNumber" int,
    "MajorCategory" int,
    "MinorCategory" int,
    "CellType" int,
    "CellSize" int,
    "CellColor" int,
    "PrepCategory" int,
    "PrepSequence" int,
    "Quantity" int,
    "SpecialTaxes" nvarchar(1),
    "CompDiscount" nvarchar(1),
    "PreOption" nvarchar(1),
    "ExcludeFromCheck" nvarchar(1),
    "Coupon" nvarchar(1),
    "ExcludeFromCouponValue" nvarchar(1),
    "Modify" nvarchar(1),
    "HandHeldData" nvarchar(1),
    "MainItem" nvarchar(1),
    "Manager" nvarchar(1),
    "Reorder" nvarchar(1),
    "EliminateFromGratuity" nvarchar(1),
    "EliminateFromServiceCharge" nvarchar(1),
    "EliminateFromServiceCharge2" nvarchar(1),
    "CannotCopyTo" nvarchar(1),
    "Exclusive" nvarchar(1),
    "RepeatFromQuantity" nvarchar(1),
    "Customers" int,
    "StartDate" datetime,
    "EndDate" datetime,
    "MustRepeat" nvarchar(1),
    "BitMapNumber" int,
    "CouponHighestFree" nvarchar(1),
    "MustDecreasePrice" nvarchar(1),
    "MustAskSeatNumber" nvarchar(1),
    "Price10IsPriceTableNumber" nvarchar(1),
    "ModifyMays" nvarchar(1),
    "CheckFileOnly" nvarchar(1),
    "PrintScaleLabel" nvarchar(1),
    "CoversFromAmount" nvarchar(1),
    "Cell5Cell4CanBeSet" nvarchar(1),
    "Cell4IsAnOptionSet" nvarchar(1),
    "OptionRouting" int,
    PRIMARY KEY ("DeploymentCellId")
);

CREATE TABLE "ECM.Deployment.History.ChangeTracking" (
    "ChangeTrackingId" uniqueidentifier NOT NULL,
    "DeploymentId" uniqueidentifier NOT NULL,
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "SourceTable" nvarchar(255),
    "SourceColumn" nvarchar(255),
    "CalvitraId" uniqueidentifier,
    "Number" int,
    "AlternateNumber" int,
    "Description" nvarchar(255),
    "OriginalValue" nvarchar(255),
    "NewValue" nvarchar(255),
    "EffectiveDate" datetime NOT NULL,
    "DeploymentDate" datetime NOT NULL,
    "DeploymentUserName" nvarchar(255),
    "DeploymentReason" ntext,
    PRIMARY KEY ("ChangeTrackingId")
);

CREATE TABLE "ECM.Deployment.History.CouponGroup" (
    "DeploymentCouponGroupId" uniqueidentifier NOT NULL,
    "CouponId" uniqueidentifier NOT NULL,
    "Type" ntext,
    "ScreenNumber" ntext,
    "Members" ntext,
    "MajorCategory" ntext,
    "MinorCategory" ntext,
    PRIMARY KEY ("DeploymentCouponGroupId")
);

CREATE TABLE "ECM.Deployment.History.ItemUpdate" (
    "DeploymentItemUpdateId" uniqueidentifier NOT NULL,
    "ItemId" uniqueidentifier NOT NULL,
    "ItemNumber" int,
    "Price1" decimal(18, 4),
    "Price2" decimal(18, 4),
    "Price3" decimal(18, 4),
    "Price4" decimal(18, 4),
    "Price5" decimal(18, 4),
    "Price6" decimal(18, 4),
    "Price7" decimal(18, 4),
    "Price8" decimal(18, 4),
    "Price9" decimal(18, 4),
    "Price10" decimal(18, 4),
    PRIMARY KEY ("DeploymentItemUpdateId")
);

CREATE TABLE "ECM.Deployment.History.MenuItem" (
    "DeploymentMenuItemId" uniqueidentifier NOT NULL,
    "ItemId" uniqueidentifier NOT NULL,
    "ItemNumber" int,
    "Description" nvarchar(255),
    "ExtendedDescription" nvarchar(255),
    "ReportSequence" int,
    "AlternateItemNumber" int,
    "MasterItem" int,
    "MajorCategory" int,
    "MinorCategory" int,
    "TaxFlag1" nvarchar(1),
    "TaxFlag2" nvarchar(1),
    "TaxFlag3" nvarchar(1),
    "TaxFlag4" nvarchar(1),
    "Barcode" nvarchar(255),
    "PrepMins" int,
    "CostFromRecipe" nvarchar(1),
    "Cost" decimal(18, 4),
    "Covers" decimal(18, 4),
    "Points" int,
    "DiscountFlag1" nvarchar(1),
    "DiscountFlag2" nvarchar(1),
    "DiscountFlag3" nvarchar(1),
    "DiscountFlag4" nvarchar(1),
    "DiscountFlag5" nvarchar(1),
    "DiscountFlag6" nvarchar(1),
    "DiscountFlag7" nvarchar(1),
    "DiscountFlag8" nvarchar(1),
    "DiscountFlag9" nvarchar(1),
    "DiscountFlag10" nvarchar(1),
    "DiscountFlag11" nvarchar(1),
    "DiscountFlag12" nvarchar(1),
    "DiscountFlag13" nvarchar(1),
    "DiscountFlag14" nvarchar(1),
    "DiscountFlag15" nvarchar(1),
    "StartDate" datetime,
    "EndDate" datetime,
    "Price1" decimal(18, 4),
    "Price2" decimal(18, 4),
    "Price3" decimal(18, 4),
    "Price4" decimal(18, 4),
    "Price5" decimal(18, 4),
    "Price6" decimal(18, 4),
    "Price7" decimal(18, 4),
    "Price8" decimal(18, 4),
    "Price9" decimal(18, 4),
    "Price10" decimal(18, 4),
    PRIMARY KEY ("DeploymentMenuItemId")
);

CREATE TABLE "ECM.Deployment.History.Menu" (
    "DeploymentMenuId" uniqueidentifier NOT NULL,
    "MenuId" uniqueidentifier NOT NULL,
    "MenuNumber" int,
    "MenuTitle" nvarchar(50),
    "TaxCode" int,
    "CheckPrinter" int,
    "FastOrderCostCenter" int,
    "MiscTableCostCenter" int,
    "NumberOfCheckCopies" int,
    "AutoReprintCopies" int,
    "AlternateMenu" int,
    "ContinuationMenu" int,
    "StationNumber" int,
    "JumpToScreen1" nvarchar(1),
    "NoModifyFunction" nvarchar(1),
    "TaxesThatApply" nvarchar(50),
    "PriceForShifts" nvarchar(50),
    "FastFoodOrderType" nvarchar(1),
    "DefaultHHTSendOption" int,
    "SuperFastOrder" nvarchar(1),
    "MiscTablePrepHeld" nvarchar(1),
    "NoConditionalRouting" nvarchar(1),
    "NoForcedSeatSelection" nvarchar(1),
    "NoClubLookup" nvarchar(1),
    "HandHeldMenu" nvarchar(1),
    "NoAutoComboDetect" nvarchar(1),
    "NoCompareParty" nvarchar(1),
    "NoTent" nvarchar(1),
    "NoPointsOnCheck" nvarchar(1),
    "NoTipLine" nvarchar(1),
    "NoTipPoolContributions" nvarchar(1),
    "UseAltTipLabel" nvarchar(1),
    "VDUBannerBackground" int,
    "VDUBannerForeground" int,
    "CostCenterTaxCodes" nvarchar(50),
    "OrderScreen" nvarchar(255),
    "RegularTableCostCenter" int,
    "SetRegularTableCostCenterFromMenu" nvarchar(1),
    "OrderScreens" nvarchar(255),
    PRIMARY KEY ("DeploymentMenuId")
);

CREATE TABLE "ECM.Deployment.History.OptionGroup" (
    "DeploymentOptionGroupId" uniqueidentifier NOT NULL,
    "ButtonModifierId" uniqueidentifier NOT NULL,
    "Type" int,
    "ScreenNumber" int,
    "Cells" nvarchar(255),
    PRIMARY KEY ("DeploymentOptionGroupId")
);

CREATE TABLE "ECM.Deployment.History.OrderScreen" (
    "DeploymentOrderScreenId" uniqueidentifier NOT NULL,
    "ScreenId" uniqueidentifier NOT NULL,
    "ScreenNumber" int,
    "Title" nvarchar(50),
    "NumberOfColumns" int,
    "OptionScreen" nvarchar(1),
    "ShowQuantityButtons" nvarchar(1),
    "PrepSequenceScreen" nvarchar(1),
    PRIMARY KEY ("DeploymentOrderScreenId")
);

CREATE TABLE "ECM.Deployment.History.Site.ItemUpdates" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentItemUpdateId" uniqueidentifier NOT NULL,
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    PRIMARY KEY ("DeploymentId", "DeploymentItemUpdateId"),
    FOREIGN KEY ("DeploymentId") REFERENCES "ECM.Deployment.History" ("DeploymentId") ON DELETE CASCADE
);

CREATE TABLE "ECM.Deployment.History.Site.MenuItems" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentMenuItemId" uniqueidentifier NOT NULL,
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    PRIMARY KEY ("DeploymentId", "DeploymentMenuItemId"),
    FOREIGN KEY ("DeploymentId") REFERENCES "ECM.Deployment.History" ("DeploymentId") ON DELETE CASCADE
);

CREATE TABLE "ECM.Deployment.History.Site.Menus" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentMenuId" uniqueidentifier NOT NULL,
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    PRIMARY KEY ("DeploymentId", "DeploymentMenuId"),
    FOREIGN KEY ("DeploymentId") REFERENCES "ECM.Deployment.History" ("DeploymentId") ON DELETE CASCADE
);

CREATE TABLE "ECM.Deployment.History.Site.OrderScreens" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentOrderScreenId" uniqueidentifier NOT NULL,
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    PRIMARY KEY ("DeploymentId", "DeploymentOrderScreenId"),
    FOREIGN KEY ("DeploymentId") REFERENCES "ECM.Deployment.History" ("DeploymentId") ON DELETE CASCADE
);

CREATE TABLE "ECM.Deployment.History.Site.TaxRates" (
    "DeploymentId" uniqueidentifier NOT NULL,
    "DeploymentTaxRateId" uniqueidentifier NOT NULL,
    "SiteId" uniqueidentifier NOT NULL,
    "SiteName" nvarchar(255),
    "SiteNumber" nvarchar(255),
    "ConceptId" uniqueidentifier NOT NULL,
    "ConceptName" nvarchar(255),
    PRIMARY KEY ("DeploymentId", "DeploymentTaxRateId"),
    FOREIGN KEY ("DeploymentId") REFERENCES "ECM.Deployment.History" ("DeploymentId") ON DELETE CASCADE
);

CREATE TABLE "ECM.Deployment.History.TaxRate" (
    "DeploymentTaxRateId" uniqueidentifier NOT NULL,
    "TaxRateId" uniqueidentifier NOT NULL,
    "TaxRateTierId" uniqueidentifier,
    "TaxRateNumber" int,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Rate" decimal(18, 4),
    PRIMARY KEY ("DeploymentTaxRateId")
);

CREATE TABLE "ECM.Deployment.History.Cell.CouponGroups" (
    "DeploymentCellId" uniqueidentifier NOT NULL,
    "DeploymentCouponGroupId" uniqueidentifier NOT NULL,
    PRIMARY KEY ("DeploymentCellId", "DeploymentCouponGroupId")
);

CREATE TABLE "ECM.Deployment.History.Cell.OptionGroups" (
    "DeploymentCellId" uniqueidentifier NOT NULL,
    "DeploymentOptionGroupId" uniqueidentifier NOT NULL,
    PRIMARY KEY ("DeploymentCellId", "DeploymentOptionGroupId")
);

CREATE TABLE "ECM.Deployment.History.OrderScreen.Cells" (
    "DeploymentCellId" uniqueidentifier NOT NULL,
    "DeploymentOrderScreenId" uniqueidentifier NOT NULL,
    PRIMARY KEY ("DeploymentCellId", "DeploymentOrderScreenId")
);

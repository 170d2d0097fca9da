/*
 * Converts an ECMDeploymentHistory data-contract graph into an ECM_Deployment_History entity graph
 * and saves it through the repository. ProcessHistory puts a fresh root entity in a shared
 * property and copies the top-level fields. It then runs one loader for each child collection:
 * site order screens (with nested order screens, cells, coupon groups and option groups), menu
 * items, menus, item updates and tax rates. Every loader catches and logs its own exceptions, so a
 * failing section ends up partial or empty while the others still load and the save still runs.
 */
using System;
using System.ComponentModel;
using CALVITRA.Deployment.DataContracts;
using CALVITRA.Entities.Models;



namespace CALVITRA.Deployment
{
	public class History : Common
	{
		/// <summary>
		/// The root entity is shared by all the loaders and is replaced at the start of each
		/// ProcessHistory call, so two calls on one instance must not overlap.
		/// </summary>
		private ECM_Deployment_History _ECMDeploymentHistoryData { get; set; }
		public Guid ProcessHistory(ECMDeploymentHistory data)
		{
			try
			{

				_ECMDeploymentHistoryData = new ECM_Deployment_History();
				// The scalar fields are copied before the children are attached. Each loader
				// appends to the root's collections and never replaces them.
				LoadDeploymentHistoryData(data);
				LoadDeploymentHistorySiteOrderScreen(data);
				LoadDeploymentHistorySiteMenuItems(data);
				LoadDeploymentHistorySiteMenus(data);
				LoadDeploymentHistorySiteItemUpdates(data);
				LoadDeploymentHistorySiteTaxRates(data);

				// The save runs even if some loaders logged errors, so a partly built graph can be
				// stored.
				_DeploymentHistoryRepository.SaveDeploymentHistory(_ECMDeploymentHistoryData);

			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
			// The id is returned whether or not the save succeeded. A null data throws here,
			// because this line is outside the try.
			return data.DeploymentId;
		}

		public void ProcessHistory(DoWorkEventArgs e)
		{
			try
			{
				// The contract is read from e.Result rather than e.Argument, so an earlier step
				// must have placed it there. On success, Result is replaced by the deployment
				// Guid. If the cast fails, the error is logged and Result keeps the contract.
				e.Result = ProcessHistory((ECMDeploymentHistory)e.Result);
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
		}

		private void LoadDeploymentHistoryData(ECMDeploymentHistory data)
		{
			try
			{
				LoadEntityModelFromDataContract(data, _ECMDeploymentHistoryData);
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private void LoadDeploymentHistorySiteOrderScreen(ECMDeploymentHistory data)
		{
			try
			{
				// A null collection skips this section. An empty one adds nothing.
				if (data.ECMDeploymentHistorySiteOrderScreens != null)
					foreach (var ecmDeploymentHistorySiteOrderScreen in data.ECMDeploymentHistorySiteOrderScreens)
					{
						var eCMDeploymentHistorySiteOrderScreens = new ECM_Deployment_History_Site_OrderScreens();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteOrderScreen, eCMDeploymentHistorySiteOrderScreens);
						
						if (ecmDeploymentHistorySiteOrderScreen.ECMDeploymentHistoryOrderScreens != null)
						{
							foreach (var ecmDeploymentHistoryOrderScreen in ecmDeploymentHistorySiteOrderScreen.ECMDeploymentHistoryOrderScreens)
							{
								var eCMDeploymentHistoryOrderScreen = new ECM_Deployment_History_OrderScreen();
								LoadEntityModelFromDataContract(ecmDeploymentHistoryOrderScreen, eCMDeploymentHistoryOrderScreen);

								if (ecmDeploymentHistoryOrderScreen.ECMDeploymentHistoryOrderScreenCells != null)
								{
									foreach (var ecmDeploymentHistoryOrderScreenCell in ecmDeploymentHistoryOrderScreen.ECMDeploymentHistoryOrderScreenCells)
									{
										var eCMDeploymentHistoryCell = new ECM_Deployment_History_Cell();
										// The cell's fields come from the nested
										// ECMDeploymentHistoryCell. If that is null, the next line
										// throws and the catch ends the whole order-screen
										// section, but site order screens already appended stay on
										// the root.
										LoadEntityModelFromDataContract(ecmDeploymentHistoryOrderScreenCell.ECMDeploymentHistoryCell, eCMDeploymentHistoryCell);
										if (ecmDeploymentHistoryOrderScreenCell.ECMDeploymentHistoryCell.ECMDeploymentHistoryCellCouponGroups != null)
										{
											foreach (var ecmDeploymentHistoryCellCouponGroup in ecmDeploymentHistoryOrderScreenCell.ECMDeploymentHistoryCell.ECMDeploymentHistoryCellCouponGroups)
											{
												var eCMDeploymentHistoryCouponGroup = new ECM_Deployment_History_CouponGroup();
												LoadEntityModelFromDataContract(ecmDeploymentHistoryCellCouponGroup.ECMDeploymentHistoryCouponGroup, eCMDeploymentHistoryCouponGroup);
												// Coupon groups are attached to the cell before the
												// cell is added to its order screen.
												eCMDeploymentHistoryCell.ECM_Deployment_History_CouponGroup.Add(eCMDeploymentHistoryCouponGroup);
											}
										}

										if (ecmDeploymentHistoryOrderScreenCell.ECMDeploymentHistoryCell.ECMDeploymentHistoryCellOptionGroups != null)
										{
											foreach (var ecmDeploymentHistoryCellOptionGroup in ecmDeploymentHistoryOrderScreenCell.ECMDeploymentHistoryCell.ECMDeploymentHistoryCellOptionGroups)
											{
												var eCMDeploymentHistoryOptionGroup = new ECM_Deployment_History_OptionGroup();
												LoadEntityModelFromDataContract(ecmDeploymentHistoryCellOptionGroup.ECMDeploymentHistoryOptionGroup, eCMDeploymentHistoryOptionGroup);
												eCMDeploymentHistoryCell.ECM_Deployment_History_OptionGroup.Add(eCMDeploymentHistoryOptionGroup);
											}
										}
										// The cell is added only after its coupon and option
										// groups are attached.
										eCMDeploymentHistoryOrderScreen.ECM_Deployment_History_Cell.Add(
											eCMDeploymentHistoryCell);
									}
								}
								// A site order screen holds a single order-screen reference, so
								// each pass overwrites it. With order screens A then B in the
								// contract, only B is kept.
								eCMDeploymentHistorySiteOrderScreens.ECM_Deployment_History_OrderScreen = eCMDeploymentHistoryOrderScreen;
							}
						}
						// The site entry is appended even when it had no order screens, in which
						// case its reference is never set here.
						_ECMDeploymentHistoryData.ECM_Deployment_History_Site_OrderScreens.Add(eCMDeploymentHistorySiteOrderScreens);
					}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private void LoadDeploymentHistorySiteMenuItems(ECMDeploymentHistory data)
		{
			try
			{
				if (data.ECMDeploymentHistorySiteMenuItems != null)
					foreach (var ecmDeploymentHistorySiteMenuItems in data.ECMDeploymentHistorySiteMenuItems)
					{
						// Each site row gets exactly one menu-item entity, built from the row's
						// nested contract, before the row is appended to the root.
						var ecm_Deployment_History_Site_MenuItems = new ECM_Deployment_History_Site_MenuItems();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteMenuItems, ecm_Deployment_History_Site_MenuItems);

						var eCM_Deployment_History_MenuItem = new ECM_Deployment_History_MenuItem();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteMenuItems.ECMDeploymentHistoryMenuItem, eCM_Deployment_History_MenuItem);
						ecm_Deployment_History_Site_MenuItems.ECM_Deployment_History_MenuItem = eCM_Deployment_History_MenuItem;
						// Rows are appended one at a time, so an exception partway through keeps
						// the rows already added.
						_ECMDeploymentHistoryData.ECM_Deployment_History_Site_MenuItems.Add(ecm_Deployment_History_Site_MenuItems);
					}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private void LoadDeploymentHistorySiteMenus(ECMDeploymentHistory data)
		{
			try
			{
				if (data.ECMDeploymentHistorySiteMenus != null)
					foreach (var ecmDeploymentHistorySiteMenus in data.ECMDeploymentHistorySiteMenus)
					{
						// Same pattern as the menu items, with one menu entity for each site row.
						var eCM_Deployment_History_Site_Menus = new ECM_Deployment_History_Site_Menus();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteMenus, eCM_Deployment_History_Site_Menus);

						var eCM_Deployment_History_Menu = new ECM_Deployment_History_Menu();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteMenus.ECMDeploymentHistoryMenu, eCM_Deployment_History_Menu);
						eCM_Deployment_History_Site_Menus.ECM_Deployment_History_Menu = eCM_Deployment_History_Menu;
						_ECMDeploymentHistoryData.ECM_Deployment_History_Site_Menus.Add(eCM_Deployment_History_Site_Menus);
					}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private void LoadDeploymentHistorySiteItemUpdates(ECMDeploymentHistory data)
		{
			try
			{
				if (data.ECMDeploymentHistorySiteItemUpdates != null)
					foreach (var ecmDeploymentHistorySiteItemUpdates in data.ECMDeploymentHistorySiteItemUpdates)
					{
						// Same pattern, with one item-update entity for each site row.
						var eCM_Deployment_History_Site_ItemUpdates = new ECM_Deployment_History_Site_ItemUpdates();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteItemUpdates, eCM_Deployment_History_Site_ItemUpdates);

						var eCM_Deployment_History_ItemUpdate = new ECM_Deployment_History_ItemUpdate();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteItemUpdates.ECMDeploymentHistoryItemUpdate, eCM_Deployment_History_ItemUpdate);
						eCM_Deployment_History_Site_ItemUpdates.ECM_Deployment_History_ItemUpdate = eCM_Deployment_History_ItemUpdate;
						_ECMDeploymentHistoryData.ECM_Deployment_History_Site_ItemUpdates.Add(eCM_Deployment_History_Site_ItemUpdates);
					}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		private void LoadDeploymentHistorySiteTaxRates(ECMDeploymentHistory data)
		{
			try
			{
				if (data.ECMDeploymentHistorySiteTaxRates != null)
					foreach (var ecmDeploymentHistorySiteTaxRates in data.ECMDeploymentHistorySiteTaxRates)
					{
						// Same pattern, with one tax-rate entity for each site row.
						var eCM_Deployment_History_Site_TaxRates = new ECM_Deployment_History_Site_TaxRates();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteTaxRates, eCM_Deployment_History_Site_TaxRates);

						var eCM_Deployment_History_TaxRate = new ECM_Deployment_History_TaxRate();
						LoadEntityModelFromDataContract(ecmDeploymentHistorySiteTaxRates.ECMDeploymentHistoryTaxRate, eCM_Deployment_History_TaxRate);
						eCM_Deployment_History_Site_TaxRates.ECM_Deployment_History_TaxRate = eCM_Deployment_History_TaxRate;
						// A failure in this last loader still lets ProcessHistory go on to save
						// everything loaded before it.
						_ECMDeploymentHistoryData.ECM_Deployment_History_Site_TaxRates.Add(eCM_Deployment_History_Site_TaxRates);
					}
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}
	}
}

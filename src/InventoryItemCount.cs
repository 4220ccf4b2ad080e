/*
 * Plain container pairing a holder count with a total item count.
 */
namespace LanreLio {

  internal class InventoryItemCount {

    public int numberOfInventories;
    public int numberOfItems;

  }

}

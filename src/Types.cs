/*
 * The kinds of item an InventoryObject holds, stored in its typeId.
 */
public static class Types
{
    public const ulong Null = 0;
    public const ulong Block = 1;
    public const ulong Thing = 2;
}

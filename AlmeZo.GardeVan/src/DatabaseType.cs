/*
 * Lists four database kinds; SQLDef uses SQL92 when no kind is set.
 */
namespace AlmeZo.GardeVan
{
    #region DatabaseType
    public enum DatabaseType
    {
        DBF,
        SQLServer,
        Oracle,
        SQL92
    }
    #endregion
}

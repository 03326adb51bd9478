/*
 * Report lifecycle states numbered 0 to 4; NOT_INITIALIZED is the default value.
 */
namespace AlmeZo.GardeVan
{
    public enum ReportState
    {
        NOT_INITIALIZED = 0,
        INPROGRESS = 1,
        DONE = 2,
        FAIL = 3,
        CANCELED = 4
    }
}

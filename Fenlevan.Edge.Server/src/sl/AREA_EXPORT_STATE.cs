/*
 * Defines two enums listing the same six export outcomes in the same order, so members at equal
 * positions share values from zero to five.
 */
#pragma warning disable CA1401 // P/Invokes should not be visible

namespace sl;

public enum AREA_EXPORTING_STATE
{
    SUCCESS = 0,

    RUNNING,

    NOT_STARTED,

    FILE_EMPTY,

    FILE_ERROR,

    SPATIAL_MEMORY_DISABLED,
}

public enum AREA_EXPORT_STATE
{
    AREA_EXPORT_STATE_SUCCESS = 0,

    AREA_EXPORT_STATE_RUNNING,

    AREA_EXPORT_STATE_NOT_STARTED,

    AREA_EXPORT_STATE_FILE_EMPTY,

    AREA_EXPORT_STATE_FILE_ERROR,

    AREA_EXPORT_STATE_SPATIAL_MEMORY_DISABLED,
}

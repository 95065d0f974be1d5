/// <summary>
/// Lists status, option and result codes for social sharing, ads, achievements, leaderboards,
/// quests, multiplayer rooms, matches and purchases. Most start at 0 in declaration order. Several
/// set explicit values with gaps or start at 1 or -1, which changes what an unset field or an
/// unknown code becomes.
/// </summary>
public enum FB_AppRequestState
{
    Pending,
    Deleted
}

public enum FB_Gender
{
    /// <summary>
    /// Members start at 1, so a default value of 0 has no name and prints as 0.
    /// </summary>
    Male = 1,
    Female = 2
}

public enum FB_HttpMethod
{
    GET,
    POST,
    DELETE
}

public enum FB_PermissionStatus
{
    Granted,
    Declined
}

public enum FB_ProfileImageSize
{
    large,
    normal,
    small,
    square
}

public enum FB_RequestActionType
{
    Send,
    AskFor,
    Turn,
    Undefined
}

public enum GADBannerSize
{
    /// <summary>
    /// BANNER is 1, so a default GADBannerSize is not one of the listed sizes.
    /// </summary>
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}

public enum GPBoardTimeSpan
{
    /// <summary>
    /// The members are declared in reverse order, but TODAY is 0, so it is the default.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

public enum GPLogLevel
{
    VERBOSE,
    INFO,
    WARNING,
    ERROR
}

public enum GP_AppStateStatusCodes
{
    /// <summary>
    /// Codes jump from 7 to 14 and from 15 to 2000, so a cast value such as 9 is kept but has no
    /// name.
    /// </summary>
    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_GamesActivityResultCodes
{
    /// <summary>
    /// RESULT_OK is -1 and RESULT_CANCELED is 0, so a default value reads as cancelled, not OK.
    /// </summary>
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
    RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    RESULT_LEFT_ROOM = 10005,
    RESULT_NETWORK_FAILURE = 10006,
    RESULT_SEND_REQUEST_FAILED = 10007,
    RESULT_INVALID_ROOM = 10008
}

public enum GP_InvitationType
{
    INVITATION_TYPE_REAL_TIME,
    INVITATION_TYPE_TURN_BASED
}

public enum GP_QuestSortOrder
{
    SORT_ORDER_RECENTLY_UPDATED_FIRST,
    SORT_ORDER_ENDING_SOON_FIRST
}

public enum GP_QuestState
{
    /// <summary>
    /// Starts at 1, so a default GP_QuestState is 0 and matches no state.
    /// </summary>
    STATE_UPCOMING = 1,
    STATE_OPEN = 2,
    STATE_ACCEPTED = 3,
    STATE_COMPLETED = 4,
    STATE_EXPIRED = 5,
    STATE_FAILED = 6
}

public enum GP_RTM_MessageType
{
    /// <summary>
    /// This enum and GP_RTM_PackageType list the same two options in the same order, so casting
    /// between them turns Reliable into RELIABLE.
    /// </summary>
    Reliable,
    Unreliable
}

public enum GP_RTM_PackageType
{
    RELIABLE,
    UNRELIABLE
}

public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET,
    STATUS_INVITED,
    STATUS_JOINED,
    STATUS_DECLINED,
    STATUS_LEFT,
    STATUS_FINISHED,
    STATUS_UNRESPONSIVE
}

public enum GP_RTM_RoomStatus
{
    /// <summary>
    /// The -1 member sits apart from the room statuses 0 to 3, and a default value is
    /// ROOM_STATUS_INVITING.
    /// </summary>
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING = 0,
    ROOM_STATUS_AUTO_MATCHING = 1,
    ROOM_STATUS_CONNECTING = 2,
    ROOM_STATUS_ACTIVE = 3
}

public enum GP_TBM_MatchStatus
{
    MATCH_STATUS_AUTO_MATCHING,
    MATCH_STATUS_ACTIVE,
    MATCH_STATUS_COMPLETE,
    MATCH_STATUS_EXPIRED,
    MATCH_STATUS_CANCELED
}

public enum GP_TBM_MatchTurnStatus
{
    MATCH_TURN_STATUS_INVITED,
    MATCH_TURN_STATUS_MY_TURN,
    MATCH_TURN_STATUS_THEIR_TURN,
    MATCH_TURN_STATUS_COMPLETE
}

public enum GP_TBM_MatchesSortOrder
{
    SORT_ORDER_MOST_RECENT_FIRST,
    SORT_ORDER_SOCIAL_AGGREGATION
}

public enum GoogleGender
{
    Unknown,
    Male,
    Female
}

public enum GooglePurchaseState
{
    PURCHASED,
    CANCELED,
    REFUNDED
}

public enum InstagramPostResult
{
    RESULT_OK,
    NO_APPLICATION_INSTALLED,
    USER_CANCELLED,
    SYSTEM_VERSION_ERROR,
    INTERNAL_EXCEPTION
}

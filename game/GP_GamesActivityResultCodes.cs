/// <summary>
/// Result codes where OK is -1, CANCELED 0 and FIRST_USER 1, and the failure codes run from 10001
/// to 10008.
/// </summary>
public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED,
	RESULT_FIRST_USER,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED,
	RESULT_LICENSE_FAILED,
	RESULT_APP_MISCONFIGURED,
	RESULT_LEFT_ROOM,
	RESULT_NETWORK_FAILURE,
	RESULT_SEND_REQUEST_FAILED,
	RESULT_INVALID_ROOM
}

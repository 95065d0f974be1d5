using UnityEngine;
#pragma warning disable 0618
public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE  = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}

public enum AN_PlusBtnSize
{   
	SIZE_SMALL   = 0,
	SIZE_MEDIUM  = 1,
	SIZE_TALL    = 2,
	SIZE_STANDARD = 3
}

public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}

/// <summary>
/// RESULT_OK is -1, so a plain zero result means cancelled, not success.
/// </summary>
public enum AdroidActivityResultCodes
{
	RESULT_OK  = -1,
	RESULT_CANCELED   = 0,
	RESULT_FIRST_USER = 0x00000001	
}

public enum AN_SoomlaSocialProvider
{
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4	
}

public enum AN_SoomlaEventType
{	
	SOOMLA_EVENT_STARTED 	= 1,
	SOOMLA_EVENT_FINISHED 	= 2,	
	SOOMLA_EVENT_CNACELED 	= 3,	
	SOOMLA_EVENT_FAILED	 	= 4
}

/// <summary>
/// Yes is 0 and No is 1, the reverse of the usual bool-to-int mapping.
/// </summary>
public enum AN_Bool
{
	Yes,
	No
}

public enum AN_PushNotificationService
{
	Google,
	OneSignal,
	Parse
}

public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}

public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

public enum AN_LicenseRequestResult
{
	RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS, 
	ERROR_INVALID_PACKAGE_NAME, 
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN 
}

/// <summary>
/// Months count from zero: JANUARY is 0 and DECEMBER is 11.
/// </summary>
public enum AndroidMonth 
{
	JANUARY,  
	FEBRUARY,
	MARCH,
	APRIL ,    
	MAY,      
	JUNE,   
	JULY,     
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}


public enum AndroidCameraImageFormat {
	
	JPG =0,
	PNG = 1 
}

public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}

using System.Diagnostics;

namespace LORVARA.Gateway.SharedLogic.Constants
{
	#region ErrorEnum
	/// <summary>
	/// Determines the possible error codes.
	/// </summary>
	public enum ErrorEnum
	{
		/// <summary>
		/// Every member has an explicit number and no two share one. C# would accept a duplicate
		/// without warning and ToString would then return either name, so check the whole list
		/// before adding a code. The negative members stay apart from every real code.
		/// </summary>
		ErrorParsingEnum		= -999,
		ErrorCodeNotSet			= -888888, //code has not been set.
		/// <summary>
		/// Casting an int that no member holds does not throw. Enum.IsDefined returns false for it,
		/// and ToString gives the bare number.
		/// </summary>
		Unknown					= -777777, //code is not defined in this enum.
		/// <summary>
		/// NoError is 0, which is also default(ErrorEnum), so a field never assigned reads as
		/// NoError, not ErrorCodeNotSet.
		/// </summary>
		NoError					= 0,
		
		
		#region LORVARAAccess Errors 20001 - 20050

		/// <summary>
		/// Odd values from 20007 to 20029 are unused, because the capability codes below take only
		/// even offsets.
		/// </summary>
		CannotUpdateDeletedMessage			= 20001, //message was deleted by sender, cannot update it!
		NoRequesterGrantCapability			= 20002, //your organisation doesnt have requester grant cap
		CannotUseThisMethodToDeleteAMessage	= 20003, //cannot use this method to delete a message
		CannotUseThisMethodToCancelAMessage = 20004, //cannot use this method to cancel a message
		CannotUpdateCancelledMessage		= 20005, //cannot update cancelled message

		/// <summary>
		/// From here to 20030 the offset from 20000 is the sum of the missing capabilities:
		/// requester grant 2, requester access 4, provider grant 8 and provider access 16. For
		/// example, 20018 = 20000 + 2 + 16, and 20030 = 20000 + 30, which is all four. 20004
		/// already belongs to CannotUseThisMethodToCancelAMessage, so requester access alone has no
		/// code in this run, and 20016 has no member.
		/// </summary>
		NoReqGrantAndAccessCapab		= 20006, 
		NoProviderGrantCapbility		= 20008, //your organisation doesnt have provider grant capability
		NoReqAndProvGrantCapab			= 20010, //your organisation doesnt have requester grant/provider grant capability
		NoReqAccessAndProvGrantCapab	= 20012, //your organisation doesnt have requester access/provider grant capability
		NoReqGrantAndAccessAndProvGrant = 20014, 
		NoReqGrantAndProvAcessCapab		= 20018, 
		NoReqAccessAndProvAccessCapab	= 20020, 
		NoProvGrantAndAcceessCapab		= 20024, 
		/// <summary>
		/// Listed after 20024 but numerically between 20020 and 20024. Member order has no effect;
		/// only the value counts.
		/// </summary>
		NoReqGrantAndAccessAndProvAccess= 20022, 
		NoReqGrantAndProvGrantAndAccess = 20026, 
		NoReqAccessAndProvGrantAndAccess= 20028, 
		NoCapabilitiesAtAll				= 20030, 

		InvalidResourceFileEntry			= 20040, //invalid Error lookup value in the resource file 
		InvalidResourceFileName				= 20041, //the resource file name is invalid 

		TokenInvalidOrExpired				= 20050,


		#endregion LORVARAAccess Errors 20001 - 20050
		
		/* Errors */
		
		// General Access
		#region Access Process Error Codes 20100 - 20199s

		UnexpectedError			= 20100, //unexpected error 
		RequestNotAuthorised	= 20101, //request not authorised 
		UnexpectedErrorLoggingOn = 20102, //unexpected error logging on 
		NoInstanceConfigObject	= 20103, //session could not be set up as there was no InstanceConfigDS object. You must set the package manager's InstanceConfigXML property with an instance of the InstanceConfigDS.  
        UnexpectedErrorAuthenticatingSession = 20104, //22425 - unexpectedError authenticating session
        UnexpectedErrorGettingSessionKey = 20105, //unexpected error getting session key
        SessionKeyIsEmpty = 20106, //session key is empty
        SessionKeyHasInvalidFormat = 20107, //session key has invalid format
        SessionKeyHasInvalidLength = 20108, //session key has invalid length
        SessionTimedOut = 20109, //session has expired
        SessionAuthorisationError = 20110, 
        RequiresSecureConnectionError = 20111, //request requires secure connection
        UnexpectedErrorInitialisingState = 20112, //Unexpected error initialising state
        SessionContextNotAuthenticated = 20113, //The request context has not been authenticated, please authenticate the context.

        /// <summary>
        /// 20114 is the last access code; 20115 to 20199 have no member.
        /// </summary>
        UnexpectedErrorParsingRequest = 20114, //unexpected error parsing inbound request xml

        #endregion Access Process Error Codes 20100 - 20199

		
		// Access Messaging Process
		#region LORVARAAccess Messaging Process Error Codes 20200 - 20399

        UnexpectedErrorOpeningDbConnection		= 20200, //22450 - UnexpectedErrorOpeningDbConnection
		UnexpectedErrorSavingMessageToDb		= 20201, //22451 - UnexpectedErrorSavingMessageToDB
		UnexpectedErrorChangingMessageStatusInDb= 20202, //22452 - UnexpectedErrorChangingMessageStatusInDB
		UnexpectedErrorSavingAttachments		= 20203, //22453 - UnexpectedErrorSavingAttachments
		/// <summary>
		/// The values jump from 20203 to 20300. Numbers need not be contiguous, but check a gap
		/// against the whole enum before using it.
		/// </summary>
		MsgAlreadyCommitted						= 20300, //Message is already committed and may not be recommitted.  
        InvalidMessageType						= 20301, //must be a valid messagetype. (20163 - MessageTypeIsNotValid)
        InvalidSender							= 20302, //sender must be a valid entity id (20165 - SenderIsNotValid)
        InvalidRecipient						= 20303, //recipient must be valid entityid (20167 - RecipientIsNotValid)
        InactiveRecipient						= 20304, //recipient is not active
        UserNotAuthorised						= 20305, //22389 - UserNotAuthorisedToPerformAction //20306
		InactiveSender							= 20306, //sender is not active 
		InvalidUser								= 20307, //user submitting message cannot be found. (20169 - UserCannotBeFound)
        UnexpectedErrorCommittingMsg			= 20308,

		UnexpectedErrorRetrievingMessageSummary				= 20309,
		MessageTypeNotAllowedViaInboundWebService			= 20310,
		FailedToLockMessage									= 20311,
		InvalidGuid											= 20312,
		
		UnexpectedErrorSendingMessage			= 20350, 
		UnexpectedErrorGettingAttachmentsFromDb = 20351, //unexpected error getting attachements from database.
		UnexpectedErrorGettingUrl				= 20352, //unexpected error getting url
		/// <summary>
		/// 20353 has no member between UnexpectedErrorGettingUrl and this value.
		/// </summary>
		UnexpectedErrorDoingSend				= 20354, //22463 - 	UnexpectedErrorDoingSend
		UnexpectedErrorSendingCopies			= 20355, //22560 - UnexpectedErrorSendingCopies
		InsecureUrlNotAllowed					= 20356,
		UnexpectedErrorSendingToSynchronousUrl	= 20357,
		UnexpectedErrorSendingToAsynchronousUrl	= 20358,

		/// <summary>
		/// Codes 20400 to 20499 also sit in this region, beyond the 20399 in its title. Choose new
		/// numbers by the values in use, not by the region titles.
		/// </summary>
		FailedSchemaValidation	= 20400, //failed schema validation
		XmlParseError			= 20401, //unexpected error while parsing xml
		ErrorLoadingSchema		= 20402, //schema associated with this message is not cached because we failed to load it.
		ErrorLoadingMsgSchemaConfigFile	= 20403, //error loading message schema config file.
		CannotFindSchemaNamespace		= 20404, //cannot find namespace in message schema config file.
		CannotFindSchemaUrl				= 20405, //cannot find url in message schema config file.

		UnexpectedErrorLoadingMessage = 20450, //unexpected error loading message 

		InvalidAttachment					= 20460, //invalid attachment
		InvalidContentType					= 20461, //invalid content type
		DestinationCannotReceiveAttachments = 20462, //destination cannot receive attachments
		UnexpectedErrorReceivingAttachment	= 20498, //unexpected error receiving attachment
		UnexpectedErrorReceivingMessage		= 20499, //unexpected error receiving message

		#endregion LORVARAAccess Messaging Process Error Codes 20200 - 20399


		// Entity
		#region LORVARAAccess Entity Error Codes 20600 - 20699

		CannotFindConfig					= 20500,
		/// <summary>
		/// 20500 to 20502 are placed in the entity region, below its first value of 20600.
		/// </summary>
		UnexpectedErrorGettingApplicationUrl		= 20501,
		UnexpectedErrorDeterminingOutboundSecure	= 20502,

		UnexpectedErrorLookingUpEntityIdFromCode	= 20600,  //22432 - UnexpectedErrorLookingUpEntityIdFromCode
		EntityNotFound								= 20601,	//22433 - UnexpectedErrorEntityNotFound,
		UnexpectedErrorLookingUpExtra				= 20602,  //22434 - UnexpectedErrorLookingUpExtra
		UnexpectedErrorGettingDescendentsThatCanReceiveMessage = 20603, //22435 - UnexpectedErrorGettingDescendantsThatCanReceiveMessage
		UnexpectedErrorGettingChildren				= 20604, //22436 - UnexpectedErrorGettingChildren 
		ErrorFormattingEntitiesCollection			= 20605, //22437 - ErrorFormattingEntitiesCollection 
		UnexpectedErrorGettingRootEntity			= 20606,  //22438 - GetRootEntityDetails
		RootEntityNotFound							= 20607,//22439 - RootEntityNotFound
		InvalidEntityId								= 20608,//22444 - InvalidEntityId
		InvalidEntityTypeId							= 20609,//22445 - InvalidEntityTypeId
		QueryNotAllowed								= 20610,//22446 - QueryNotAllowed
		EntityIsInActive							= 20611,//now - CouldNotLoadEntityObjectAsStatusIsNotCurrent
		UnexpectedErrorGettingHealthBoardForEntity = 20612,
        UnexpectedErrorGettingEntityCapabilities = 20613,
		/// <summary>
		/// 20614, 20615, 20617 and 20621 have no member. The entity codes end at 20626, below the
		/// user group codes at 20650.
		/// </summary>
		UnexpectedErrorGettingCoverageWithoutDescendents = 20616,//now - UnexpectedErrorGettingCoverageWithoutDescendants

		UnexpectedErrorGettingUserInformation		= 20618, //22644 - UnexpectedErrorGettingUserInformation
		UnexpectedErrorGettingHealthBoardAreas		= 20619, //22446 - UnexpectedErrorGettingHealthBoardAreas
		UnexpectedErrorGettingHealthBoardAreaMessageStatuses	= 20620,//22479 - UnexpectedErrorGettingHealthBoardAreaMessageStatuses

		UnexpectedErrorGettingEntityLongname = 20622,
		UnexpectedErrorLoadingEntityAncestors = 20623,
		UnexpectedErrorGettingUsers = 20624, //unexpected error getting users
		UnexpectedErrorGettingUserGroups = 20625,

		UnexpectedErrorLoadingEntity = 20626,//unexpected error loading entity

		#endregion LORVARAAccess Entity Error Codes 20600 - 20699

		// User
		#region LORVARAAccess User Error Codes 20650 - 20699

		UnexpectedErrorSavingUserGroup					= 20650, //unexpected error saving user group
		UnexpectedErrorLoadingUserGroup					= 20651, //unexpected error loading user group
		UserGroupNotFound								= 20652, //user group not found
		UnexpectedErrorRemovingUserGroup				= 20653, //unexpected error removing user group
		UnexpectedErrorGettingHcesInGroup				= 20654, //unexpected error getting hces in group
		UnexpectedErrorGettingUsersInGroup				= 20655, //unexpected error getting users in group
		UnexpectedErrorSavingUserGroupData				= 20656, //unexpected error saving user group data
		UnexpectedErrorRemovingHceCoverage				= 20657, //unexpected error removing hce coverage
		UnexpectedErrorSavingHceCoverage				= 20658, //unexpected error saving hce coverage	

		UnexpectedErrorDeletingUserGroupHces			= 20661, //unexpected error deleting user group hces
		UnexpectedErrorSavingUserGroupHce				= 20662, //unexpected error saving user group hce

		UnexpectedErrorDeletingUserGroupLogons			= 20663, //unexpected error deleting user group logons
		UnexpectedErrorSavingUserGroupLogon				= 20664, //unexpected error saving user group logon
		UnexpectedErrorGettingUserGroupData				= 20665, //unexpected error getting user group data
		#endregion LORVARAAccess User Error Codes 20650 - 20699

		

		
		
		#region LORVARAAccessConfig Access Process Error Codes 20700 - 20799

        /// <summary>
        /// Config codes run from 20700 to 20718 with no gaps.
        /// </summary>
        UnableToOpenRegistryKey					= 20700, //UnableToOpenRegistryKey
		MissingValueFromRegistryKey				= 20701, //MissingValueFromRegistryKey
		UnableToRetrieveInstancesFromRegistry	= 20702, //UnableToRetrieveInstancesFromRegistry
		UnableToOpenInstanceFromRegistry		= 20703, //UnableToOpenInstanceFromRegistry
		MissingInstanceName						= 20704, //MissingInstanceName
		MissingApplicationName					= 20705, //MissingApplicationName
		MissingProgId							= 20706, //MissingProgId
		MissingToken							= 20707, //MissingToken
        MissingSystemVariable                   = 20708, //MissingSystemVariable
        MissingLogonParameters                  = 20709,

        UnexpectedErrorGettingLogonPage         = 20710, //unexpected error getting logon page
		UnexpectedErrorGettingInstances			= 20711, //UnexpectedErrorGettingInstances
		UnexpectedErrorValidatingInstance		= 20712, //Unexpected error validating instance
		InvalidLogonToken						= 20713, //The logon token is not valid

		InvalidGwChatSession					= 20714, //The GWChatSession given is invalid.
		InvalidPmsAccessSession					= 20715, //The PMSAccessSession given is invalid.
		InvalidPmsPatientKey					= 20716, //The PMSPatientKey given is invalid.
		InvalidPmsSystemGuid					= 20717, //The PMSSystemGuid given is invalid.
		InvalidMakeMessageTypeId				= 20718, //The MakeMessageTypeId given is invalid.

		#endregion	LORVARAAccessConfig Error codes 20700 - 20799

		
		#region Security 20800 - 20899
        UnexpectedErrorRetrievingUserDetails = 20800, //UnexpectedErrorRetrievingUserDetails
		MoreThanOneUserWithUserNamePasswordCombination	= 20801, //"More than one user with username password combination"
		NoActiveUserwithUserNamePasswordCombination		= 20802, //"No active user with username password combination"
		UnableToDecryptUserPassword						= 20803, //"Unable to decrypt user password"
		IncorrectUserNamePasswordCombination			= 20804, //"Incorrect user name password combination"
		UnableToEncryptUserPassword						= 20805, //"Unable to encrypt user password."
		UnexpectedErrorRetrievingPasswordRules			= 20806, //unexpected error retrieving password rules
		UnexpectedErrorRetrievingPasswordHistory		= 20807, //unexpected error retrieving the password history
		/// <summary>
		/// Each password rule has its own code from 20808 to 20813, so a caller can report which
		/// rule failed.
		/// </summary>
		PasswordTooShort								= 20808, //22891 - LorvaraAc-920 - Password is too short
		PasswordTooFewCharacters						= 20809, //22892 - LorvaraAc-921 - Password does not have enough characters
		PasswordTooFewDigits							= 20810, //22893 - LorvaraAc-922 - Password does not have enough digits
		PasswordContainsSpace							= 20811, //22894 - LorvaraAc-923 - Password cannot contain spaces
		PasswordHasBeenUsedBefore						= 20812, //22895 - LorvaraAc-924 - You cannot use a password that you have before.
		PasswordIsSameAsOldPassword						= 20813, //22896 - LorvaraAc-926 - Old and New passwords are identical.
		UnexpectedErrorChangingUserPassword				= 20814, //unexpected error changing user password.
        UnexpectedErrorSavingUser                       = 20815, //unexpected error saving user.
        UsernameAlreadyInUse                            = 20816, //username already in use
        UnexpectedErrorRemovingUser                     = 20817, //unexpected error removing user.
        NoUserFoundForKey                               = 20818, //No user found with key.
        MoreThanOneUserFoundForKey                      = 20819, //"More than one user with key
        PasswordExpired                                 = 20820, //Password expired
        SecurityQuestionsAndAnswersRequired             = 20821, //Security questions & answers required
        #endregion Security 20800 - 20899
		
		#region Encryption 20900 - 20999
		UnableToDecrypt									= 20900, //Unable to decrypt %%
		UnableToEncrypt									= 20901, //Unable to encrypt %%
		#endregion Encryption 20900 - 20999


		#region Admin 21000 - 22199



        ErrorLoadingPrePopulationXmlFiles                   = 21000, //error loading pre-population xml files
        ErrorRetrievingFiltersCollection                    = 21001, //error retrieving filters collection
        ErrorRetrievingObjectAttributeValue                 = 21002, //error retrieving object attribute value
        ErrorRetrievingNodeInnerText                        = 21003, //error retrieving node inner text
        ErrorCreatingPrePopulationStylesheet                = 21004, //error creating pre-population stylesheet
        ProblemCreatingOrAppendingAttributeNode             = 21005, //unexpected error creating or appending attribute node
        ErrorFilteringPatientDetails                        = 21006, //error filtering patient details
        ErrorLoadingFilterStylesheet                        = 21007, //error loading filter stylesheet
        ErrorApplyingFilterStylesheet                       = 21008, //error applying filter stylesheet
        ErrorCreatingDataEntryXml                           = 21009, //unexpected error creating data entry xml
        ErrorCreatingNamespaceManager                       = 21010, //error creating namespace manager
        ErrorLoadingXml                                     = 21011, //error loading xml
        ErrorApplyingXpath                                  = 21012, //error applying xpath
        ErrorLoopingThroughQuestionNodes                    = 21013, //error looping through question nodes
        ErrorGettingOptionAttibute                          = 21014, //error getting option attribute
        ErrorRetrievingAttributeValue                       = 21015, //error retrieving attribute value
        ErrorSelectingGenericFiltersForQuestion             = 21016, //error selecting generic filters for question
        ErrorSelectingPatientDetailsFromXml                 = 21017, //error selecting patient details from xml
        ErrorAppendingDataEntryXmlNode                      = 21018, //error appending data entry xml node
        UnexpectedErrorGettingSchemaVersionFromPatientDetailsXml = 21019, //error getting schema version from patient details xml
        UnexpectedErrorWritingPatientDetailsToDisk          = 21020, //unexpected error writing patient details to disk
        UnexpectedErrorGettingCountAttributeFromGenericFilter = 21021, //unexpected error getting count attribute from generic filter
        UnexpectedErrorSortingAndRestrictingSelectedPatientDetails = 21022, //unexpected error sorting and restricting selected patient details

        UnableToGetAspRequestObject                         = 21101, //unable to get asp request object
        NoAbsolutePathFound                                 = 21102, //no absolute path found
        UnableToGetAspServerObject                          = 21103, //unable to get asp server object

        UnexpectedErrorAddingNewsItem                       = 21300, //unexpected error adding news item
		UnexpectedErrorRemovingNewsItem						= 21301, //unexpected error removing news item
        UnexpectedErrorLoadingNewsItems						= 21306,
        
        UnexpectedErrorSavingProtocol						= 21400,
        UnexpectedErrorRemovingProtocol						= 21401,
        UnexpectedErrorLoadingProtocol						= 21402,

        UnexpectedErrorSettingInstance                      = 21500,
        ErrorConvertingStringToDate                         = 21600,
        ErrorConvertingStringToNumber                       = 21601,
        
        UnexpectedErrorAddingUrl							= 21702,
        UnexpectedErrorLoadingMessageDestination			= 21703,
        
        UnexpectedErrorAddingCapability						= 21750,
        
        UnexpectedErrorGettingGlobalCapabilityList			= 21800,
        
        UnexpectedErrorGettingHceUsers						=	21850,
		
		/// <summary>
		/// This is only the number 21900 under that name, not an exception type.
		/// </summary>
		ValidationException									= 21900,

        UnexpectedErrorGettingServiceTypes					= 21950,

        UnexpectedErrorLoadingMessageType					= 22000,
        UnexpectedErrorSavingMessageType					= 22001,
        UnexpectedErrorDeletingMessageType					= 22002,
        UnexpectedErrorCheckingIfMessageTypeExists			= 22003,
        UnexpectedErrorLoadingAllMessageTypes				= 22004,
        UnexpectedErrorCheckingIfMessageTypeMayBeDeleted	= 22005,

        UnexpectedErrorLoadingCoverageConfig				= 22006,

        UnexpectedErrorLoadingMessageStatus					= 22050,
        UnexpectedErrorLoadingAllMessageStatuss				= 22051,

        UnexpectedErrorInstansiatingLorvaraPasswordTextBox      = 22100,

        ErrorSettingRowstartForCustomPagingDatagrid         = 22101,

        /// <summary>
        /// 22200 to 22208 and the 22209 below form one run. 22300, 22301 and 22401 to 22406 follow,
        /// with 22402 unused.
        /// </summary>
        UnexpectedErrorGettingSavedObjectsPrimaryKey        = 22200,
        UnexpectedErrorGettingStylesheetObject              = 22201,
        UnexpectedErrorSavingStylesheet                     = 22202,
        UnexpectedErrorGettingStylesheetVersionObject       = 22203,
        UnexpectedErrorSavingStylesheetVersion              = 22204,
        UnexpectedErrorGettingStylesheetHceObject           = 22205,
        UnexpectedErrorSavingStylesheetHce                  = 22206,

        UnexpectedErrorGettingHCELongname                   = 22207,
        UnexpectedErrorGettingServiceTypeDetails			= 22208,

		UnexpectedErrorRetrievingMessageId					= 22300,
		UnexpectedErrorRetrievingMessageTypeId				= 22301,

        UnexpectedErrorGettingProtocolObject                = 22401,
        UnexpectedErrorGettingProtocolVersionObject         = 22403,
        UnexpectedErrorSavingProtocolVersion                = 22404,
        UnexpectedErrorGettingProtocolHceObject             = 22405,
        UnexpectedErrorSavingProtocolHce                    = 22406,

        /// <summary>
        /// 22209 continues the run that ends at 22208 above, and 22211 after it leaves 22210 free.
        /// </summary>
        UnexpectedErrorValidatingProtocolSpecifiedSchema	= 22209,

        // permission related
        NoPermissionToPerformOperation                      = 22211,

		#endregion Admin 21000 - 21299
	}
	#endregion
}

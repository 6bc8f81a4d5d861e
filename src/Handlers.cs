/*
 * Declares the delegate types the program passes around as callbacks. Some are general shapes
 * named after their arguments, some serve home-screen transitions and result effects, and there is
 * one per server API for its received model. Each delegate is only a signature, so any method or
 * lambda with matching parameters fits, yet two delegate types with the same signature remain
 * distinct types. The shown API classes store a Receive delegate as their success callback and a
 * HandlerINT as their error callback. The status-value controller hands a Handler lambda to its
 * view controller as a completion signal.
 */
using System;
using UnityEngine;

//***************************************
//
// ハンドラ定義
//
//***************************************

public delegate void Handler();
/// <summary>
/// Every shown API class takes one of these as its error callback. Call stores it in OnErrorHandler
/// together with the success handler, and only then calls Exec(post).
/// </summary>
public delegate void HandlerINT(int value);
public delegate void HandlerINTINT(int value1, int value2);
/// <summary>
/// Not to be confused with HandlerObj below, which takes a StageDropsObject rather than a
/// GameObject.
/// </summary>
public delegate void HandlerObject(GameObject obj);
public delegate void HandlerObjectINT(GameObject obj, int value);
public delegate void HandlerObj(StageDropsObject obj);
public delegate void HandlerBoolean(bool flag);
/// <summary>
/// The four flags are passed by position only, so their order is the only thing that tells them
/// apart at the call site.
/// </summary>
public delegate void HandlerBoolean4(bool flag1, bool flag2, bool flag3, bool flag4);
public delegate void HandlerError(ErrorExecute execute);
/// <summary>
/// Its argument is itself a Handler, so a method of this type receives a parameterless callback
/// that it can call later, instead of data.
/// </summary>
public delegate void HandlerHandler(Handler finish);
public delegate void HandlerStringString(string str1, string str2);
/// <summary>
/// IntPtr is a platform-sized integer, so the width of the value differs between 32-bit and 64-bit
/// builds.
/// </summary>
public delegate void HandlerIntPtr(IntPtr ptr);
public delegate void HandlerIntPtrInt(IntPtr ptr, int value);
public delegate void HandlerCollider(Collider collider);
/// <summary>
/// Has the same empty signature as Handler but is a separate delegate type. A variable of one
/// cannot be assigned to the other without wrapping, though a method group fits both.
/// </summary>
public delegate void HandlerSetStoneMap();

// ホーム
public delegate void HandlerHomeInnnerTransCommand(tk2dButton button, HomeFactory.HomeScreenType type, int id, int number, int[] values, bool flag, Handler finish);
/// <summary>
/// Here the finish callback comes third and the bool last. In HandlerHomeInnnerTransCommand the
/// order is reversed: the bool precedes finish.
/// </summary>
public delegate void HandlerHomeBaseTrans(HomeFactory.HomeScreenType type, int id, Handler finish, bool flag);
public delegate void HandlerInnerTransitionButton(HomeInnerTransitionModel model);
public delegate void HandlerHomeUITransitionModel(HomeUITransitionModel model);
public delegate void HandlerResultAnimation(int value1, int value2, Handler finish);
/// <summary>
/// As in HandlerResultAnimation, the finish callback is the last argument.
/// </summary>
public delegate void HandlerResultGatyaView(int index, bool flag1, bool flag2, Handler finish);
public delegate void HandlerResultNextEXPEffect(int value1, int value2, float rate, int value3);
public delegate void HandlerGlowEffectON(int value1, int value2, int value3);
public delegate void HandlerGlowEffectUpdate(int value1, int value2, int value3, int value4, float rate, bool flag);

// API受信
public delegate void HandlerUserCreateReceive(UserCreateReceived received);
/// <summary>
/// Each ...Receive delegate takes the received model of one API. InfoGetVersionAPI and the other
/// shown API classes keep one in OnSuccessHandler and invoke it only when it is not null, casting
/// ReceiveModel to this parameter type first. If ReceiveModel holds another model type, that cast
/// throws before the handler runs.
/// </summary>
public delegate void HandlerUserLoginReceive(UserLoginReceived received);
public delegate void HandlerUserSetHelperIconReceive(UserSetHelperIconReceived received);
public delegate void HandlerUserSearchReceive(UserSearchReceived received);
public delegate void HandlerUserSetTutorialStepReceive(UserSetTutorialStepReceived received);
public delegate void HandlerUserSetSecurityKeyReceive(UserSetSecurityKeyReceived received);
public delegate void HandlerUserGetNativeTokenReceive(UserGetNativeTokenReceived received);
public delegate void HandlerUserSetUserProfileReceive(UserSetUserProfileReceived received);
public delegate void HandlerUserGetBridgeUrlReceive(UserGetBridgeUrlReceived received);
public delegate void HandlerUserFixSecurityKeyReceive(UserFixSecurityKeyReceived received);
public delegate void HandlerGachaGetListReceive(GachaGetListReceived received);
public delegate void HandlerGachaGetPrizeReceive(GachaGetPrizeReceived received);
public delegate void HandlerGachaGetDetailReceive(GachaGetDetailReceived received);
public delegate void HandlerDownloadGatDataBaseReceive(DownloadGetDataBaseReceived received);
public delegate void HandlerQuestStartReceive(QuestStartReceived received);
public delegate void HandlerQuestSetResultReceive(QuestSetResultReceived received);
public delegate void HandlerQuestGetClearListReceive(QuestGetClearListReceived received);
public delegate void HandlerQuestGetHelperListReceive(QuestGetHelperListReceived received);
public delegate void HandlerQuestContinueReceive(QuestContinueReceived received);
public delegate void HandlerQuestGetEventListReceive(QuestGetEventListReceived received);
public delegate void HandlerQuestGetEventClearListReceive(QuestGetEventClearListReceived received);
public delegate void HandlerQuestReleaseReceive(QuestReleaseReceived received);
public delegate void HandlerQuestRecoveryStaminaReceive(QuestRecoveryStaminaReceived received);
public delegate void HandlerQuestRetireReceive(QuestRetireReceived received);
public delegate void HandlerQuestGetQuestTemporaryReceive(QuestGetQuestTemporaryReceived received);
public delegate void HandlerTeamSetDataReceive(TeamSetDataReceived received);
public delegate void HandlerUnitSellReceive(UnitSellReceived received);
public delegate void HandlerUnitEnhanceReceive(UnitEnhanceReceived received);
public delegate void HandlerUnitEvolveReceive(UnitEvolveReceived received);
public delegate void HandlerUnitCombineReceive(UnitCombineReceived received);
public delegate void HandlerUnitSetFavoriteReceive(UnitSetFavoriteReceived received);
public delegate void HandlerUnitExpandBoxReceive(UnitExpandBoxReceived received);
public delegate void HandlerRodExtendReceive(RodExtendReceived received);
public delegate void HandlerRodUpgradeReceive(RodUpgradeReceived received);
public delegate void HandlerFriendGetListReceive(FriendGetListReceived received);
public delegate void HandlerFriendRequestReceive(FriendRequestReceived received);
public delegate void HandlerFriendPermitReceive(FriendPermitReceived received);
public delegate void HandlerFriendRemoveReceive(FriendRemoveReceived received);
public delegate void HandlerFriendRejectRequestReceive(FriendRejectRequestReceived received);
public delegate void HandlerMailGetListReceive(MailGetListReceived received);
public delegate void HandlerMailOpenReceive(MailOpenReceived received);
public delegate void HandlerMailGetPresentReceive(MailGetPresentReceived received);
public delegate void HandlerMailDeleteReceive(MailDeleteReceived received);
public delegate void HandlerTrialGetListReceive(TrialGetListReceived received);
public delegate void HandlerTrialGetRewardReceive(TrialGetRewardReceived received);
public delegate void HandlerTrialSetClientDataReceive(TrialSetClientDataReceived received);
public delegate void HandlerTrialGetHaveListReceive(TrialGetHaveListReceived received);
public delegate void HandlerRankingGetListReceive(RankingGetListReceived received);
public delegate void HandlerRankingGetHistoryReceive(RankingGetHistoryReceived received);
public delegate void HandlerShopGetExchangeListReceive(ShopGetExchangeListReceived received);
public delegate void HandlerShopExchangeItemReceive(ShopExchangeItemReceived received);
public delegate void HandlerAlbumGetListReceive(AlbumGetListReceived received);
public delegate void HandlerAlbumGetDetailReceive(AlbumGetDetailReceived received);
/// <summary>
/// LinkGetReviewUrlAPI.Call takes this as its success callback.
/// </summary>
public delegate void HandlerLinkGetReviewUrlReceive(LinkGetReviewUrlReceived received);
public delegate void HandlerDepositSetChargeRatingInfoReceive(DepositSetChargeRatingInfoReceived received);
public delegate void HandlerDepositGetChargeInfoReceive(DepositGetChargeInfoReceived received);
public delegate void HandlerDepositChargeBeginReceive(DepositChargeBeginReceived received);
public delegate void HandlerDepositChargeEndReceive(DepositChargeEndReceived received);
public delegate void HandlerDepositGetProductListReceive(DepositGetProductListReceived received);
public delegate void HandlerDepositChargeCancelReceive(DepositChargeCancelReceived received);
public delegate void HandlerEtcGetHaveListReceive(EtcGetHaveListReceived received);
public delegate void HandlerEtcGetUserInfoReceive(EtcGetUserInfoReceived received);
public delegate void HandlerEtcGetInquiryInfoReceive(EtcGetInquiryInfoReceived received);
public delegate void HandlerEtcGetEnableFunctionListReceive(EtcGetEnableFunctionListReceived received);
/// <summary>
/// InfoGetVersionAPI, InfoGetInformationListAPI, InfoGetAssetVersionAPI and
/// InfoGetHomeBannerListAPI each take the matching one of these four in Call, paired with a
/// HandlerINT for errors.
/// </summary>
public delegate void HandlerInfoGetVersionReceive(InfoGetVersionReceived received);
public delegate void HandlerInfoGetInformationListReceive(InfoGetInformationListReceived received);
public delegate void HandlerInfoGetAssetVersionReceive(InfoGetAssetVersionReceived received);
public delegate void HandlerInfoGetHomeBannerListReceive(InfoGetHomeBannerListReceived received);
public delegate void HandlerDebugBasicAuthTestBasicAuthReceive(DebugBasicAuthTestBasicAuthReceived received);
/// <summary>
/// Like the other Receive delegates, it fixes only the argument type; nothing in this declaration
/// ties it to a request.
/// </summary>
public delegate void HandlerBridgeNativeSessionCreateReceive(BridgeNativeSessionCreateReceived received);

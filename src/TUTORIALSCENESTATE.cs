/// <summary>
/// The tutorial steps. The first seven are the steps that GlobalData.SaveTutorialState records.
/// </summary>
public enum TUTORIALSCENESTATE
{
	HOME,
	MENUCATEGORY,
	MENUMUSIC,
	BACK,
	PAYMENTSTATUS,
	CHILDLOCK,
	QUERYINSTANCE,
	TSS_MYROOMFIRST,
	TSS_BUGSETUP,
	TS_AUTOPLAY,
	TS_TIMERANKING,
}

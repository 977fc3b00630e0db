/*
 * Screen touch regions, numbered from Top as zero, and scene kinds, numbered from MainMenu as one
 * through RewardedVideo as fifteen.
 */
using UnityEngine;

#region Global Structs/Enums
public enum TouchPosition
{
	Top = 0,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}


#endregion

public enum SceneTypes
{
	MainMenu = 1,
	SelectionScene,
	FinalScene,
	OnSuccess,
	OnFailure,
	OnPause,
	StoreScene,	          
	Gameplay,
	MidScene1,
	MidScene2,
	MidScene3,
	AppExit,
	LoadingScene1,
	LoadingScene2,
	RewardedVideo
};

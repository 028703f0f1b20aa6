/*
 * Seat profiles are filled from seat packets, and GlobalData.g_bMySeat is the state shared across
 * the methods. addUserInfo sets it when a seat's user number is the local user's, setSeatState
 * sets it to -1 when that seat is left, and myProfile reads it back. Pictures download
 * asynchronously and come back through setUserPicTexture, which finds the seat by user number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The blackjack table's seats: it fills them from the table and seat packets, keeps the local
/// player's seat as myProfile, and shows social points and emoticons.
/// </summary>
public class BJUserManager : MonoBehaviour
{
	// One profile per seat, in seat order.
	public BJUserProfile[] profiles;

	UserPicDownLoader picDownloader;

	public BJUserProfile myProfile
	{
		get
		{
			// The seat index can be -1 after leaving, so it is range-checked before indexing.
			if (GlobalData.g_bMySeat < 0 || GlobalData.g_bMySeat >= profiles.Length)
				return null;
			BJUserProfile profile = profiles[GlobalData.g_bMySeat];
			// A seat index now held by another user gives null, not that user's profile.
			return profile.userNo == GlobalData.g_iMyUserNo ? profile : null;
		}
	}

	void Awake()
	{
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	public void addUsersInfo(MS_BJ_SEAT_DATA[] p_userInfo)
	{
		for (int i = 0; i < p_userInfo.Length && i < profiles.Length; i++)
		{
			// The array position is taken as the seat number; entries past the profile count are
			// ignored.
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
	}

	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		if (p_seat < 0 || p_seat >= profiles.Length)
			return;
		// Null or empty seat data still goes to the profile, which hides it; the steps below need
		// a real user.
		profiles[p_seat].setUserProfile(p_userInfo);
		if (p_userInfo == null || p_userInfo.nUserNo == 0)
			return;
		if (p_userInfo.nUserNo == GlobalData.g_iMyUserNo)
			GlobalData.g_bMySeat = p_seat;
		// Only blackjack seat data carries user points; plain seat data keeps its old point label.
		MS_BJ_SEAT_DATA bjData = p_userInfo as MS_BJ_SEAT_DATA;
		if (bjData != null)
			profiles[p_seat].setSocialPoint(bjData.n64UserPoint);
		if (picDownloader != null)
			picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		BJUserProfile profile = getUserProfile(p_userNo);
		if (profile != null)
			profile.setPicTexture(p_texture);
	}

	// A seat state of 0 means the seat was left.
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState != 0 || pck.cSeat < 0 || pck.cSeat >= profiles.Length)
			return;
		if (pck.cSeat == GlobalData.g_bMySeat)
			GlobalData.g_bMySeat = -1;
		profiles[pck.cSeat].setUserProfile(null);
	}

	public BJUserProfile getUserProfile(int p_userNo)
	{
		// Empty seats have user number 0, so without this check a lookup of 0 would match the
		// first empty seat.
		if (p_userNo == 0)
			return null;
		foreach (BJUserProfile profile in profiles)
		{
			if (profile.userNo == p_userNo)
				return profile;
		}
		return null;
	}

	public void setUsersSocialPoint(MS_SOCIALBOARD2[] p_board)
	{
		foreach (MS_SOCIALBOARD2 board in p_board)
		{
			if (board == null)
				continue;
			BJUserProfile profile = getUserProfile(board.nUserNo);
			if (profile != null)
				profile.setSocialPoint(board.n64SocialPoint);
		}
	}

	public void setUserEmoticon(sbyte p_seat, string p_emoticonName)
	{
		if (p_seat < 0 || p_seat >= profiles.Length || profiles[p_seat].userNo == 0)
			return;
		profiles[p_seat].SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
	}
}

/*
 * Buffers social updates, point payments and sign infos by social index and hands back the ones
 * that match the current node, NodeSocial. Social infos sit in four queues chosen by index modulo
 * 4. The first sign info sets NodeSocial, and ChangeConstellationEnd moves it to the next queued
 * sign's index after dropping the current entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CosmicWildSocialManager : MonoBehaviour
{
    object _queueLock = new object();
    MPSC_SL84_SOCIAL_INFO SocailInfo;
    bool isInit;
    private bool isCheckPayment;
    
    //별자리 관련
    CosmicWildConstellationManager ConstellationManager;
    public int NodeSocial = 0;
    CosmicWildSlotManager SlotManager;
    private List<MPSC_SL84_POINT_PAYMENT> liPointPayment = new List<MPSC_SL84_POINT_PAYMENT>();
    private List<MPSC_SL84_SIGN_INFO> liSignInfo = new List<MPSC_SL84_SIGN_INFO>();
    bool isFirstSignInfo = true;

    //스킬및 해제 큐
    public Queue<MPSC_SL84_SOCIAL_INFO>[] arrTaskSocialInfo = new Queue<MPSC_SL84_SOCIAL_INFO>[4];

    public bool CheckPayment
    {
        get { return isCheckPayment; }
        set { isCheckPayment = value; }
    }

    void Awake()
    {
        arrTaskSocialInfo = new Queue<MPSC_SL84_SOCIAL_INFO>[4];
            for (int i = 0; i < arrTaskSocialInfo.Length; ++i)
                arrTaskSocialInfo[i] = new Queue<MPSC_SL84_SOCIAL_INFO>();

        if(ConstellationManager == null)
            ConstellationManager = FindObjectOfType<CosmicWildConstellationManager>();
        
    }

    public void AddInfo(MPSC_SL84_SOCIAL_INFO _SocialInfo)
    {
        // Routes by nSocialIndex % 4. A negative index gives a negative remainder in C#, matches
        // no branch, and is not queued.
        if (_SocialInfo.nSocialIndex % 4 == 0)
            arrTaskSocialInfo[0].Enqueue(_SocialInfo);
        else if (_SocialInfo.nSocialIndex % 4 == 1)
            arrTaskSocialInfo[1].Enqueue(_SocialInfo);
        else if (_SocialInfo.nSocialIndex % 4 == 2)
            arrTaskSocialInfo[2].Enqueue(_SocialInfo);
        else if (_SocialInfo.nSocialIndex % 4 == 3)
            arrTaskSocialInfo[3].Enqueue(_SocialInfo);
    }

    /// <summary>
    /// Drains the current node's queue and returns its last entry. On an empty queue it returns the
    /// value kept from the previous call, null at first.
    /// </summary>
    public MPSC_SL84_SOCIAL_INFO PopSocialInfo()
    {
        int _GetInfoState = arrTaskSocialInfo[NodeSocial % 4].Count;
        for (int i = 0; i < _GetInfoState; i++)
        {
            SocailInfo = arrTaskSocialInfo[NodeSocial % 4].Dequeue();
        }
        return SocailInfo;
    }

    public void SetPointPayment(MPSC_SL84_POINT_PAYMENT _PaymentInfo)
    {
        liPointPayment.Add(_PaymentInfo);
    }

    /// <summary>
    /// Returns the oldest payment only when it belongs to NodeSocial, otherwise null; the payment
    /// stays queued until RemovePointPayment.
    /// </summary>
    public MPSC_SL84_POINT_PAYMENT GetPointPayment()
    {
        if (liPointPayment.Count <= 0)
            return null;
        else if(liPointPayment[0].nSocialIndex != NodeSocial)
            return null;
        else
            return liPointPayment[0];
    }

    public void RemovePointPayment()
    {
        if (liPointPayment.Count > 0)
            liPointPayment.RemoveAt(0);
    }

    public void SetSignInfo(MPSC_SL84_SIGN_INFO _SignInfo)
    {
        // Only the first sign info received sets the current node.
        if (isFirstSignInfo)
        {
            NodeSocial = _SignInfo.nSocialIndex;
            isFirstSignInfo = false;
        }
        liSignInfo.Add(_SignInfo);
    }

    /// <summary>
    /// 스타피버 시그인 정보
    /// </summary>
    public MPSC_SL84_SIGN_INFO GetSignInfo(bool _isNeedInit = false)
    {
        if (liSignInfo.Count <= 0)
        {
            Debug.LogWarning("liSignInfo == 0");
            return null;
        }

        // Without _isNeedInit, a head entry from another node returns null; with it, the head is
        // returned whatever its index.
        if (liSignInfo[0].nSocialIndex != NodeSocial && !_isNeedInit)
            return null;

        if (liSignInfo[0].nSocialIndex != NodeSocial && _isNeedInit)
        {
            return liSignInfo[0];
        }
        else
            return liSignInfo[0];
    }

    public void RemoveSignInfo()
    {
        // Drops the oldest sign info; the list must not be empty or RemoveAt throws.
        liSignInfo.RemoveAt(0);
    }

    public bool CheckAbleConstellationChange()
    {
        bool _Result = false;
        
        return _Result;
    }

    /// <summary>
    /// Clears the finished node's queue and drops its sign info and payment, then takes the next
    /// sign's index as the new node. At least two sign infos must be queued on entry, or
    /// GetSignInfo returns null here.
    /// </summary>
    public void ChangeConstellationEnd()
    {
        arrTaskSocialInfo[NodeSocial % 4].Clear();
        RemoveSignInfo();
        RemovePointPayment();

        NodeSocial = GetSignInfo(true).nSocialIndex;
        Debug.LogWarning("ChangeConstellationEnd ::: nSocialId == " + NodeSocial);
    }
    
}

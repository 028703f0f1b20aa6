/*
 * Cycles a tk2d sprite through frames named by a prefix plus 1 to m_nTkSpriteCount, one frame per
 * delay, restarting from frame 1 each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class tk2dSpriteCellAni : MonoBehaviour
{
    public float               m_fPerNextCellDelay;
    private WaitForSeconds     m_wfsDelay = null;
    private tk2dSprite         m_tkSprite = null;

    public string m_TkSpriteName;
    public int    m_nTkSpriteCount;

    private void OnEnable()
    {
        StopAllCoroutines();

        if ( m_tkSprite == null )
        { m_tkSprite = gameObject.GetComponent<tk2dSprite>(); }

        // The delay is read when the object is enabled, so a later change to m_fPerNextCellDelay
        // takes effect only after the next enable.
        m_wfsDelay = new WaitForSeconds( m_fPerNextCellDelay );
        StartCoroutine( "Animation" );

    }

    private IEnumerator Animation()
    {
        int    nSpriteNum = 1;
        string strSpriteName = string.Empty;

        for ( ; ; )
        {
            if ( nSpriteNum > m_nTkSpriteCount )
            { nSpriteNum = 1; }

            // For example, prefix "fire" and count 3 show fire1, fire2, fire3, then fire1 again.
            strSpriteName = string.Format( m_TkSpriteName + "{0}", nSpriteNum );
            m_tkSprite.SetSprite( strSpriteName );

            nSpriteNum += 1;

            yield return m_wfsDelay;
        }
    }
}

/*
 * Drives a view that, while active, snaps each late frame to one of a list of anchor objects, and
 * switches between a panel and a window overlay as it steps through them. setWindow turns on the
 * mask and panel and starts at anchor 0. addIndex moves to the next anchor, wrapping around, and
 * shows the panel only at anchor 0; clear turns everything off. MainVars.isLoud is set while a
 * view is active and cleared by clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WindowView : MonoBehaviour
{
    public int wndIndex;
    public GameObject maskControl;
    public System.Collections.Generic.List<GameObject> panelList;
    public System.Collections.Generic.List<GameObject> windowList;
    private int pnlType;
    private int wndType;
    private bool wndActive;
    private System.Collections.Generic.List<GameObject> pointList;
    
    public virtual void Start()
    {
    }
    
    public virtual void LateUpdate()
    {
        if (wndActive)
        {
            // Runs in LateUpdate, after regular updates, so the view takes the anchor's final pose
            // for the frame.
            transform.position = pointList[wndIndex].transform.position;
            transform.eulerAngles = pointList[wndIndex].transform.eulerAngles;
        }
    }
    
    public virtual void clear()
    {
        if (wndActive)
        {
            wndActive = false;
            if (panelList[pnlType] != null)
                panelList[pnlType].SetActive(false);
            if (windowList[wndType] != null)
                windowList[wndType].SetActive(false);
            if (maskControl != null)
                maskControl.SetActive(false);
            MainVars.isLoud = false;
        }
    }
    
    public virtual void setWindow(int pType, int wType, System.Collections.Generic.List<GameObject> wList)
    {
        // Requires maskControl to be assigned; its NullCamera, if present, is resized before the
        // view shows.
        NullCamera cScript = (NullCamera)maskControl.GetComponent("NullCamera");
        if (cScript != null)
            cScript.refreshSize();
        MainVars.isLoud = true;
        pointList = wList;
        wndIndex = 0;
        wndActive = true;
        maskControl.SetActive(true);
        pnlType = pType;
        wndType = wType;
        // Only the panel is switched on here; the window overlay appears from anchor 1 onward
        // through addIndex.
        panelList[pnlType].SetActive(true);
    }
    
    public virtual void addIndex()
    {
        if (wndActive)
        {
            // Wraps to 0 past the last anchor: with three anchors, index 2 steps back to 0 and the
            // panel replaces the window.
            int nextWnd = wndIndex + 1;
            if (nextWnd >= pointList.Count)
                nextWnd = 0;
            if (nextWnd > 0)
            {
                if (panelList[pnlType] != null)
                    panelList[pnlType].SetActive(false);
                if (windowList[wndType] != null)
                    windowList[wndType].SetActive(true);
            }
            else
            {
                if (panelList[pnlType] != null)
                    panelList[pnlType].SetActive(true);
                if (windowList[wndType] != null)
                    windowList[wndType].SetActive(false);
            }
            wndIndex = nextWnd;
        }
    }
    
    public virtual void Main()
    {
    }
}

/*
 * Adds HighLight components, a HighlighterSpectrum subclass, to GameObjects, tracks them in the
 * static list all, and removes them again in one sweep. Add also creates or configures a
 * HighlightingRenderer on the child named Camera_transform under lightCamera.fc, when that child
 * exists. Removeall empties all and strips the component from every entry except the one passed
 * in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HighlightingSystem;


namespace VelleLix
{
    public class HighLight : HighlighterSpectrum
    {
        public static List<GameObject> all = new List<GameObject>();
        
        public static void Add(GameObject go)
        {
            // The renderer setup runs on every Add, even when go is null, and is skipped when the
            // child is not found.
            if(lightCamera.fc.transform.Find("Camera_transform") != null)
            {
                HighlightingRenderer hr;
                if(lightCamera.fc.transform.Find("Camera_transform").gameObject.GetComponent<HighlightingRenderer>() == null)
                {
                    hr = lightCamera.fc.transform.Find("Camera_transform").gameObject.AddComponent<HighlightingRenderer>();
                }
                else
                {
                    hr = lightCamera.fc.transform.Find("Camera_transform").gameObject.GetComponent<HighlightingRenderer>();
                }
                // These values are written on every call, overwriting any changes made to the
                // renderer since the last Add.
                hr.downsampleFactor = 1;
                hr.blurMinSpread = 1;
                hr.blurSpread = 0;
                hr.blurIntensity = 1;
                hr.iterations = 1;
            }
            if (go == null) return;
            HighLight hl = go.GetComponent<HighLight>();
            if (hl == null)
            {
                hl = go.AddComponent<HighLight>();
            }
            // There is no duplicate check, so adding the same object twice lists it twice in all.
            all.Add(go);
            hl.seeThrough = true;
            hl.random = true;
            hl.velocity = 0.13f;
        }
        
        public static void Removeall(GameObject item)
        {
            while(all.Count > 0)
            {
                // A destroyed entry is only removed; the loop then looks at the next one.
                if (all[0] == null)
                {
                    all.RemoveAt(0);
                }
                else
                {
                    HighLight hl = all[0].GetComponent<HighLight>();
                    // item keeps its component but is still dropped from all, so a later Add will
                    // list it again.
                    if (hl != null && item != all[0])
                    {
                        hl.h.Off();
                        UnityEngine.Object.Destroy(hl);
                    }
                    all.RemoveAt(0);
                }
            }
        }
    }
}

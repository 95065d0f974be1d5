/*
 * Restarts every Animator and ParticleSystem under this transform. Start gathers them, and Play
 * gathers them itself if it runs before Start. Play then replays each animator's current clip from
 * the beginning and plays each particle system.
 */
using UnityEngine;
using System.Collections.Generic;
public class PropUIEffPlay : MonoBehaviour
{
    List<Animator> anims;

    List<ParticleSystem> ps;

    void Start()
    {
        anims = new List<Animator>();
        ps = new List<ParticleSystem>();
        Formula.RegistorCom<Animator>(ref anims, this.transform, null);
        Formula.RegistorCom<ParticleSystem>(ref ps, this.transform, null);
    }
    public void Play()
    {
        if(anims==null)
        {
            anims = new List<Animator>();
            
            Formula.RegistorCom<Animator>(ref anims, this.transform, null);
        }
        if (ps == null)
        {
            ps = new List<ParticleSystem>();
            Formula.RegistorCom<ParticleSystem>(ref ps, this.transform, null);
        }
        for (int i = 0; i < anims.Count; i++)
        {
            Animator anim = anims[i];
            if(!anim.enabled)
            {
                anim.enabled = true;
                // A disabled animator is enabled and stepped by zero time, so it has a current
                // clip to read on the next line.
                anim.Update(0f);
            }
            // The clip is read from layer 0, and the first clip on that layer is replayed from
            // normalized time 0.
            string name = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            anim.Play(name, 0, 0);
        }
        for (int i = 0; i < ps.Count; i++)
        {
            ParticleSystem p = ps[i];
            p.Play();
        }

    }
}

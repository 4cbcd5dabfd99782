/*
 * Holds shared settings and small transform helpers for the scenes. The public int fields are
 * grouped per scene and character under the Chinese labels; Unity serializes them, so they default
 * to 0 unless set in the Inspector, and nothing in this class reads them. The static fields act as
 * global flags that any script reaches without an instance, and they keep their values across
 * scene loads. ObjectMove steps a local position toward a point once per call. The two
 * ObjectChangSize coroutines grow or shrink a scale in timed steps, with a clamp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ToolsScript : MonoBehaviour
{

    //昆虫世界图片号数
    public int INSECK_QT_TOINIT;
    public int INSECK_QT_LANDING;
    public int INSECK_QT_WALK;
    public int INSECK_QT_FLY;
    public int INSECK_QT_ATTACK;
    public int INSECK_LADY_FLY;
    public int INSECK_LADY_OPEN;
    public int INSECK_WASP_LANDING;
    public int INSECK_WASP_ATTACK;
    public int INSECK_WASP_TOINIT;
    public int INSECK_HD_SC;
    public int INSECK_HD_FLY;
    public int INSECK_ANT_CJ;
    public int INSECK_ANT_ZT;
    public int INSECK_ANT_TOINIT;
    //大狮兽阁
    public int HAPPYJUNGLE_LION_IDLE;
    public int HAPPYJUNGLE_LION_STRAFE;
    public int HAPPYJUNGLE_LION_HIT;
    public int HAPPYJUNGLE_LION_ROARING;
    public int HAPPYJUNGLE_LION_WALK;
    public int HAPPYJUNGLE_LION_RUN;
    public int HAPPYJUNGLE_LION_TOINIT;
    //虎虎生威
    public int HAPPYJUNGLE_TIGER_IDLE;
    public int HAPPYJUNGLE_TIGER_CREEY;
    public int HAPPYJUNGLE_TIGER_HITS;
    public int HAPPYJUNGLE_TIGER_END;
    public int HAPPYJUNGLE_TIGER_RUN;
    public int HAPPYJUNGLE_TIGER_JUMP;
    public int HAPPYJUNGLE_TIGER_TOINIT;
    //象乡之旅
    public int HAPPYJUNGLE_ELEA_IDLE;
    public int HAPPYJUNGLE_ELEA_FIGHTS;
    public int HAPPYJUNGLE_ELEA_DEATH;
    public int HAPPYJUNGLE_ELEA_WAKEUP;
    public int HAPPYJUNGLE_ELEA_TOINIT;
    //大象乐园
    public int HAPPYJUNGLE_ELEB_IDLE;
    public int HAPPYJUNGLE_ELEB_ATTS;
    public int HAPPYJUNGLE_ELEB_DOWN;
    public int HAPPYJUNGLE_ELEB_WAKEUP;
    public int HAPPYJUNGLE_ELEB_TOINIT;
    //骏马奔腾
    public int HAPPYJUNGLE_HORSE_IDLE;
    public int HAPPYJUNGLE_HORSE_RUN;
    public int HAPPYJUNGLE_HORSE_TOINIT;
    //海海海云上云
    public int LARK_SEAGUL_FLY;
    public int LARK_SEAGUL_TOINIT;
    //点点滴滴滴点滴
    public int LARK_DUCK_WALK;
    public int LARK_DUCK_IDLE;
    public int LARK_DUCK_EAT;
    public int LARK_DUCK_WALK2;
    public int LARK_DUCK_FLY;
    public int LARK_DUCK_TOINIT;
    //绝地海鸟
    public int LARK_SEALIST_FLY;
    public int LARK_SEALIST_TOINIT;
    //千里海雕
    public int LARK_SEABIG_IDLE;
    public int LARK_SEABIG_EAT;
    public int LARK_SEABIG_TOINIT;
    //飞鹰高扬
    public int LARK_EAGLE_IDLE;
    public int LARK_EAGLE_EAT;
    public int LARK_EAGLE_TOINIT;
    //勇往直章
    public int LARK_STORK_WALK;
    public int LARK_STORK_EAT;
    public int LARK_STORK_IWALK;
    public int LARK_STORK_TAKEOFF;
    public int LARK_STORK_TOINIT;
    //乘风破浪1
    public int LARK_SPARROW_FLY;
    public int LARK_SPARROW_LD;
    public int LARK_SPARROW_WALK;
    public int LARK_SPARROW_EAT;
    public int LARK_SPARROW_WALK2;
    public int LARK_SPARROW_IDLE;
    public int LARK_SPARROW_FLY2;
    public int LARK_SPARROW_TOINIT;
    //浮云
    public int LARK_SWALLOW_FLY;
    public int LARK_SWALLOW_IDLE;
    public int LARK_SWALLOW_EAT;
    public int LARK_SWALLOW_FLY2;
    public int LARK_SWALLOW_TOINIT;
    //科幻世界
    //舰长
    public int ANCIEN_BRON_WALK;
    public int ANCIEN_BRON_JUMP;
    public int ANCIEN_BRON_TOINIT;
    //战士
    public int ANCIEN_TIR_WALK;
    public int ANCIEN_TIR_RUN;
    public int ANCIEN_TIR_RUN2;
    public int ANCIEN_TIR_TOINIT;
    //士兵A
    public int ANCIEN_TIRA_IDLE;
    public int ANCIEN_TIRA_RUN;
    public int ANCIEN_TIRA_TOINIT;
    //士兵B
    public int ANCIEN_TIRB_IDLE;
    public int ANCIEN_TIRB_KILL;
    public int ANCIEN_TIRB_WKILL;
    public int ANCIEN_TIRB_TOINIT;
    //士兵C
    public int ANCIEN_TIRC_IDLE;
    public int ANCIEN_TIRC_CRY;
    public int ANCIEN_TIRC_RUN;
    public int ANCIEN_TIRC_TOINIT;

    //机器人
    public int ANCIEN_JL_WALK;
    public int ANCIEN_JL_DIE;
    public int ANCIEN_JL_WALK2;
    public int ANCIEN_JL_TOINIT;
    //机器人B
    public int ANCIEN_JLB_YAOWEI;
    public int ANCIEN_JLB_ACCACT;
    public int ANCIEN_JLB_TOINIT;
    //收集队员
    public int ANCIEN_SJL_WALK;
    public int ANCIEN_SJL_RUN;
    public int ANCIEN_SJL_CRY;
    public int ANCIEN_SJL_RUN2;
    public int ANCIEN_SJL_TOINIT;

    /// <summary>
    /// These three start true; the other static flags start at their type defaults, false or 0,
    /// except ShiBaIsClose, EIsShow and BackType.
    /// </summary>
    public static bool OceanInitAudio = true;
    public static bool HappyJungleAudio = true;
    public static bool InsectKingdomAudio = true;

    /// <summary>
    /// Plain static fields with no setter logic, so a value written by any script is seen
    /// everywhere at once.
    /// </summary>
    public static bool CloseScenesMusic;
    public static bool CloseWordMusic;
    public static int IntoSences;
    public static bool playTager;
    public static bool OpenShiBao;
    public static bool ShiBaIsClose = true;
    /// <summary>
    /// A string flag, not a bool, that starts as "0".
    /// </summary>
    public static string EIsShow = "0";   
    public static int BackType = 1;//1代表从近处的位置返回，2代表开始的位置返回；
    /// <summary>
    /// 物体根据坐标进行移动
    /// </summary>
    /// <param name="obj">物体名</param>
    /// <param name="toX">X坐标</param>
    /// <param name="toY">Y坐标</param>
    /// <param name="toZ">Z坐标</param>
    /// <param name="speed">速度</param>
    public static void ObjectMove(GameObject obj, float toX, float toY, float toZ, float speed)
    {
        // Each axis moves at most speed toward its target and never overshoots; for example, x at
        // 0 moving toward 5 at speed 1 gives 1, then 2 on the next call. Speed is a distance per
        // call, so any frame-rate scaling is up to the caller.
        obj.transform.localPosition = new Vector3(Mathf.MoveTowards(obj.transform.localPosition.x, toX, speed), Mathf.MoveTowards(obj.transform.localPosition.y, toY, speed), Mathf.MoveTowards(obj.transform.localPosition.z, toZ, speed));
    }
    /// <summary>
    /// 物体放大变化
    /// </summary>
    /// <param name="index">物体的层级</param>
    /// <param name="maxS">需要变化的最大倍数</param>
    /// <param name="m">时间延迟</param>
    /// <param name="obj">物体名称</param>
    /// <param name="group">物体变化的程度</param>
    /// <param name="maxScale">物体最大的程度</param>
    /// <returns></returns>
    public static IEnumerator ObjectChangSize(float index, float maxS, float m, GameObject obj, float group, float maxScale)
    {
        // Neither index nor maxS changes inside the loop, so with index below maxS the coroutine
        // runs until it is stopped, and with index at or above maxS it ends at once.
        while (index < maxS)
        {
            // Each step waits index + m seconds; for example, 0.5 + 0.1 waits 0.6 seconds between
            // growth steps.
            yield return new WaitForSeconds(index + m);
            // Time.deltaTime is the frame time of the frame in which the coroutine resumes, so
            // each step adds about frame time times group, e.g. 0.02 × 5 = 0.1 on every axis.
            obj.transform.localScale = new Vector3((obj.transform.localScale.x + Time.deltaTime * group), (obj.transform.localScale.y + Time.deltaTime * group), (obj.transform.localScale.z + Time.deltaTime * group));
            // Only x is checked; once it reaches maxScale all three axes are set to it, so later
            // steps keep snapping back to that size.
            if (obj.transform.localScale.x >= maxScale)
            {
                obj.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
            }
        }
    }
    /// <summary>
    /// 物体缩小变化
    /// </summary>
    /// <param name="index"></param>
    /// <param name="maxS"></param>
    /// <param name="m"></param>
    /// <param name="obj"></param>
    /// <param name="group"></param>
    /// <param name="maxScale"></param>
    /// <returns></returns>
    public static IEnumerator ObjectChangSize2(float index, float maxS, float m, GameObject obj, float group, float maxScale)
    {
        // Same loop rule as ObjectChangSize: index and maxS stay fixed, so the loop ends only if
        // it never starts or if the coroutine is stopped.
        while (index < maxS)
        {
            // Steps come index + m seconds apart, e.g. 0 + 0.2 gives 0.2 seconds; with a frame
            // time of 0.02 and group 5, a scale of 1 becomes 0.9 after one step.
            yield return new WaitForSeconds(index + m);
            // The scale shrinks by Time.deltaTime * group each step.
            obj.transform.localScale = new Vector3((obj.transform.localScale.x - Time.deltaTime * group), (obj.transform.localScale.y - Time.deltaTime * group), (obj.transform.localScale.z - Time.deltaTime * group));
            // Once x falls to maxScale or below, all three axes are set to maxScale, so the
            // shrinking stops there.
            if (obj.transform.localScale.x <= maxScale)
            {
                obj.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
            }
        }
    }


}

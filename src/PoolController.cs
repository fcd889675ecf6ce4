/*
 * Keeps one list of reusable objects per prefab in PoolObjs, found by casting Const.ObjType to an
 * index. Awake makes a list per prefab and pre-creates one instance of each; InstantiateObj hands
 * out the first inactive instance or makes a new one, and DealObj activates it and parents it to
 * the player or to the UI root.
 */
using System.Collections.Generic;
using UnityEngine;
public class PoolController : MonoSingleton<PoolController>
{
    public List<List<GameObject>> AllPoolList = new List<List<GameObject>>();

    public GameObject[] PoolObjs;

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < PoolObjs.Length; i++)
        {
            AllPoolList.Add(new List<GameObject>());
            // The pre-created instance sits 10 units below the player and stays active until
            // something deactivates it, so it is not reused before then.
            InstantiateObj((Const.ObjType)i, Vector3.down*10f,1f);
        }
    }

    /// <summary>
    /// 池的管理工具方法
    /// </summary>
    /// <param name="_objtype">用索引来对应池的种类</param>
    /// <param name="_pos">初始位置</param>
    /// <param name="_scale">初始缩放</param>
    /// <returns>实例化好的对象</returns>
    public GameObject InstantiateObj(Const.ObjType _objtype, Vector3 _pos,float _scale=1f,bool isUI=false)
    {
        // The enum value must match a PoolObjs index; a value past the list count throws.
        int _index = (int)_objtype;
        //在列表中找出未激活的对象
        foreach (GameObject item in AllPoolList[_index])
        {
            // Linear scan: the first inactive object is reused before any new one is made.
            if (item.activeSelf == false)
            {
                DealObj(item, _pos, _scale, false, isUI);
                return item;
            }
        }
        //如果没有未激活的对象，则新增一个
        GameObject _temp = Instantiate(PoolObjs[_index]);
        AllPoolList[_index].Add(_temp);
        DealObj(_temp, _pos, _scale, true, isUI);
        return _temp;
    }
    /// <summary>
    /// 对于获取到的对象实例进行自定义设定
    /// </summary>
    /// <param name="_Obj">要处理的对象</param>
    /// <param name="_pos">位置</param>
    /// <param name="isActive">是否需要active</param>
    /// <param name="isUI">是否为UI对象</param>
    public void DealObj(GameObject _Obj, Vector3 _pos, float _scale ,bool isActive, bool isUI)
    {
        if (!isUI)
        {
            if (PlayerControler.Instance.m_playerAniState == PlayerControler.PlayerAniState.MainChar_Slide)
            {
                // While sliding the offset is halved, so (0, 1, 0) becomes (0, 0.5, 0).
                _pos *= 0.5f;
            }
            _Obj.SetActive(true);
            // Parented to the player, so _pos is a local offset and the object then moves with the
            // player.
            _Obj.transform.SetParent(PlayerControler.Instance.transform);
            _Obj.transform.localPosition = _pos;
            _Obj.transform.localScale = Vector3.one * _scale;
        }
        else
        {
            _Obj.SetActive(true);
            // Passing false keeps its local layout relative to the UI root; position and scale
            // arguments are not applied to UI objects.
            _Obj.transform.SetParent(UIManegerMent.Instance.transform, false);
        }
    }
}

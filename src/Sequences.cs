/*
 * A DOTween sequence demo: rise, rotate, then squash, with a relative X move inserted at time zero
 * that spans the whole sequence, all played four times back and forth.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOMoveY(2, 1));    // 在1秒内移动到Y的2的位置
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1)); // join方法与前面的动画同时播放
        mySequence.Append(target.DOScaleY(.2f, 1)); // append还接着追加一个动画
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration(true)).SetRelative()); // insert代表在整个动画进行中的某一时间（秒）执行
        mySequence.SetLoops(4, LoopType.Yoyo); // 设置动画次数为4次
    }
}

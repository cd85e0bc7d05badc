using UnityEngine;

// 每圈道具/障碍布局中的一项（CManagerPool 使用）
public struct Node
{
	public EuToolName toolName;		//道具或障碍类型
	public int iIndexPos;			//在 CPosSet.arrToolPos 中的下标（x 在 iIndexPos，z 在 iIndexPos+1）
	public float fHeight;			//高度

	public Node(EuToolName name, int indexPos, float height)
	{
		toolName = name;
		iIndexPos = indexPos;
		fHeight = height;
	}
}

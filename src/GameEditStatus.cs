/// <summary>
/// read is 0, so an unset status means read-only. delete is 4.
/// </summary>
public enum GameEditStatus
{
    read=0,//只读
    update,//修改状态
    add,//新建状态
    insert,
    delete //删除记录
}

using UnityEngine;

/// <summary>
/// 获取信息返回的数据
/// </summary>
/// <param name="data">Data.</param>
public delegate void GetCompetitionDataCallback (CompetitionData data);

/*
 * Maps a cat number to the UI atlas holding its sprite: special number ranges return dedicated
 * atlases, and ordinary numbers pick from catAtlasList in blocks of ten.
 */
using System;
using UnityEngine;

public class CatAtlasList : MonoBehaviour
{
    /// <summary>
    /// Order matters: entry n serves cats 10n+1 through 10n+10.
    /// </summary>
    public System.Collections.Generic.List<UIAtlas> catAtlasList = new System.Collections.Generic.List<UIAtlas>();
    private const int AtlasInCatNum = 10;   //1つのアトラスに入っているにゃんちゅうの数

    #region アトラスリスト
    public UIAtlas shopAtlas;

    public UISprite normalSprite;
    public UIAtlas itemAtlas;
    public UIAtlas animetionAtlas;
    public UIAtlas collectionAtlas;
    public UIAtlas localaizeAtlas;

    public UIAtlas atlasBirdSpecial1;
    public UIAtlas atlasBirdSpecial2;
    public UIAtlas atlasBirdSpecial3;

    public UIAtlas anotherColor;
    #endregion

    public UIAtlas GetAtlas(int catNo)
    {
        // An empty or null list returns null even for the special ranges below.
        if (catAtlasList == null || catAtlasList.Count <= 0)
        {
            return null;
        }

        if (catNo >= 501 && catNo < 1001)
        {
            return this.anotherColor;
        }

        if (catNo >= 1001 && catNo < 1011)
        {
            return this.atlasBirdSpecial1;
        }

        if (catNo >= 1011 && catNo < 1021)
        {
            return this.atlasBirdSpecial2;
        }

        if (catNo >= 1021)
        {
            return this.atlasBirdSpecial3;
        }

        // Example: cat 25 becomes 24, then 2, so the third atlas; cat 0 gives -1/10, which
        // truncates to 0.
        catNo--;                        //0x始まりにする
        catNo = catNo / AtlasInCatNum;  //10で割る(整数なので小数点以下は切り捨てる)
        // Negative indexes, or numbers beyond the list, fall back to the first atlas.
        if (catNo < 0 || catNo >= catAtlasList.Count)  //一般のにゃんちゅう以外はすべて最初のアトラスを適用する
        {
            return catAtlasList[0];
        }

        return catAtlasList[catNo];
    }
}

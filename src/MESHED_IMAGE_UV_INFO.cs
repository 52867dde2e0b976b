/*
 * Holds the data for a meshed image variant. Each variant has a name, an image path, horizontal
 * and vertical division counts, two unsigned settings, a list of grid points and a list of
 * attached bone names. Each grid point keeps a position, a UV coordinate and a fixed block of bone
 * weight slots.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
    // 1UV
    public struct MESHED_IMAGE_POINT_ATTACHED_BONE_INFO
    {
        public bool bEnable; // UIじゃ厳しいからデータ側用
        public float fWeight;
    }

    public class MESHED_IMAGE_POINT_INFO
    {
        public float fX; // 格子点の位置
        public float fY;
        public float fU;
        public float fV;

        public MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[] aWeights;  // どのボーンをどの程度づつ関連させるか

        public MESHED_IMAGE_POINT_INFO()
        {
            // All sixteen slots are allocated up front. Each one starts at the struct default,
            // which is disabled with zero weight, so readers never meet a null array.
            aWeights = new MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[ 16 ];
            for( int i = 0 ; i < 16 ; i++ )
            {
                aWeights[ i ] = new MESHED_IMAGE_POINT_ATTACHED_BONE_INFO();
            }
        }
    };

    public class MESHED_IMAGE_UV_INFO
    {
        // 切り替え情報をここで作っておく
        // 変化するので必ずしもMeshedImageParamのものではない

        public String strName;
        public String strImagePath;

        public uint DivH;
        public uint DivV;

        public uint FixDistortion;
        public uint SubMeshIPType;

        public List<MESHED_IMAGE_POINT_INFO> aUVPoints;

        public List<String> aAttachedBoneNames;

        public MESHED_IMAGE_UV_INFO()
        {
            aAttachedBoneNames = new List<String>();
            aUVPoints = new List<MESHED_IMAGE_POINT_INFO>();

            aAttachedBoneNames.Clear();
            aUVPoints.Clear();
        }
    }
}

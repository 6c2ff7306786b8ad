/*
 * Places eight cloud objects across a region, spaced downward from its top edge, and hands them
 * back to a shared object pool on destroy. Each cloud is taken from the pool, or built and filled
 * from a prefab when the pool returns nothing, and stored in _clouds for later return.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class RegionCloudsController : MonoBehaviour
    {
        #region Constants & Enums
        private const int CLOUDS_POOL_LIMIT = 16;
        private const int CLOUDS_COUNT = 8;
        private const float CLOUD_POSITION_Z = -200f;
        private const float CLOUD_SCALE_FACTOR_MIN = 0.5f;
        private const float CLOUD_SCALE_FACTOR_MAX = 1f;
        private const string CLOUDS_PREFAB_NAME = "region_cloud";

        #endregion

        #region Members
        private Vector3 _cloudScale = new Vector3(2800, 700, 0);
        private GameObject[] _clouds = new GameObject[CLOUDS_COUNT];
        #endregion

        public void OnDestroy()
        {
            StopAllCoroutines();
            if((_clouds != null) && (ObjectPool.Instance != null))
            {
                for(int i = 0; i < _clouds.Length; ++i)
                {
                    ObjectPool.Instance.AddObject(_clouds[i], CLOUDS_PREFAB_NAME, CLOUDS_POOL_LIMIT);
                }

                _clouds = null;
            }
        }

        public void SetupClouds(float regionWidth, float regionHeight, float percentage = 0)
        {
            GameObject parentObject = gameObject;
            // Example: height 1000, percentage 0.8 gives offsetY 100 and a start of 600, so the
            // first cloud lands near 500. With percentage 0, every cloud sits at height/2.
            float offsetY = (regionHeight * percentage) / CLOUDS_COUNT;
            float posY = (regionHeight / 2) + (offsetY);

            for(int i = 0; i < CLOUDS_COUNT; ++i)
            {
                // Even indexes go left and odd indexes go right, between width/8 and width/2 from
                // the centre.
                float posX = ((IndexDirection(i) * regionWidth) / UnityEngine.Random.Range(2f, 8f));
                posY -= offsetY * (1 + UnityEngine.Random.Range(-0.1f, 0.1f));
                Vector3 position = new Vector3(posX, posY, CLOUD_POSITION_Z);
                float scaleFactor = UnityEngine.Random.Range(CLOUD_SCALE_FACTOR_MIN, CLOUD_SCALE_FACTOR_MAX);
                // A random sign on x mirrors the cloud horizontally.
                Vector3 localScale = Vector3.Scale(_cloudScale, new Vector3(RandomDirection() * scaleFactor, scaleFactor, scaleFactor));

                GameObject cloud = ObjectPool.Instance.InstantiateOnObject(parentObject, CLOUDS_PREFAB_NAME);

                if(cloud == null)
                {
                    cloud = new GameObject(CLOUDS_PREFAB_NAME);
                    cloud.transform.SetParent(parentObject.transform, false);

                    // The computed scale is applied only here, once the prefab load callback runs.
                    PrefabLoader.InstantiateOnObject(cloud, CLOUDS_PREFAB_NAME, (loadedObject) =>
                    {
                        loadedObject.transform.localScale = localScale;
                    });
                }

                cloud.transform.localPosition = position;
                _clouds[i] = cloud;
            }
        }

        int IndexDirection(int index)
        {
            return (index % 2 == 0) ? -1 : 1;
        }

        int RandomDirection()
        {
            // The integer Range excludes its maximum, so this yields -1 or 1.
            return (UnityEngine.Random.Range(0, 2) * 2) - 1;
        }
    }
}

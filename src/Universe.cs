/*
 * Keeps a fixed-size 3D grid of spawned objects centred on this object's moving transform, so it
 * acts as an endless field of props. Start waits, then sets the origin and checkpoint and fills
 * the grid. After that, Update watches how far the transform has moved from the last checkpoint.
 * Each time it moves one spawnDistance step along an enabled axis, the grid shifts one cell: the
 * trailing layer is despawned, the remaining references slide over, and the leading layer is
 * rebuilt through TryBuilding. The shifts rely on gridPos, which counts whole cells moved, so new
 * cells land further along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Universe : MonoBehaviour {

	/* universal setting */
	[System.Serializable]
	public class ObjectType {
		public string name;
		public Transform transform;
		public float chance;
    }
    public bool bylevel;

    public bool bydistance;
    PoolingSystem poolingSystem;

    public bool use_pool = false;
    public Vector3 maxOffset;
    public bool useMaxX;
    public float maxX;
    public bool useMinX;
    public float minX;
    public bool useMaxY;
    public float maxY;
    public bool useMinY;
    public float minY;
    public bool useMaxZ;
    public float maxZ;
    public bool useMinZ;
	public float minZ;
	public List<ObjectType> objectTypes = new List<ObjectType>();
	public Vector3 spawnDistance = Vector3.one * 5;
	public Vector3 gridSize = new Vector3(6f, 6f, 6f);
	public Vector3 originOffset = Vector3.zero;
	public bool generateInitially = true;

	public bool endlessAlongX = true;
	public bool endlessAlongY = true;
	public bool endlessAlongZ = true;
    Transform[,,] grid;

    /* in-editor handle */
    public bool showHandles = true;

	/* simulated grid position */
	Vector3 gridPos = Vector3.zero;
	/// <summary>
	/// World position of cell (0,0,0) before the gridPos shift is added; set by UpdateOrigin.
	/// </summary>
	Vector3 origin;
	Vector3 lastCheckpoint;
	Vector3 offset;

	bool errorless = true;
    public GameObject paret;
    /// <summary>
    /// UpdateOrigin and the checkpoint must be set before Initialize, because TryBuilding places
    /// cells relative to origin and Update measures movement from lastCheckpoint.
    /// </summary>
    IEnumerator Start() {
        yield return new WaitForSeconds(0.1f);

        poolingSystem = PoolingSystem.Instance;
        UpdateOrigin();
		lastCheckpoint = transform.position;
		CheckErrors();
		if (errorless) Initialize();

        yield return new WaitForSeconds(0.1f);
        easy.me.StartCoroutine("OnRestart");
    }

    public ObjectType GetObjectType(string name) {
		foreach (ObjectType t in objectTypes) {
			if (t.name == name)
				return t;
		}
		return null;
	}

	/* generates either the initial grid or necessary variables */
	void Initialize() {
		// Truncates each dimension to a whole number so the loop bounds match the allocated array
		// size.
		gridSize = new Vector3((int)gridSize.x, (int)gridSize.y, (int)gridSize.z);
		grid = new Transform[(int)gridSize.x, (int)gridSize.y, (int)gridSize.z];
		if (generateInitially) {
			for (int x = 0; x < gridSize.x; x++) {
				for (int y = 0; y < gridSize.y; y++) {
					for (int z = 0; z < gridSize.z; z++) {
						TryBuilding(x, y, z);
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks the type by level index, then by distance, then by weighted chance, in that order of
	/// priority.
	/// </summary>
	ObjectType ChooseObject() {
        if (bylevel) {
            return objectTypes[GameManager.me.inlevel%objectTypes.Count];
        }
        if (bydistance) {
            // Uses this object's distance from the world origin, one type per 100 units; at 250
            // units the result is 2, giving objectTypes[2 % Count].
            float dist = Vector3.Distance(transform.position, Vector3.zero);
            int result = (int)dist/100;
            return objectTypes[result%objectTypes.Count];
        }
		// Cumulative weights: with chances 0.2 and 0.5 and rand 0.6, index 0 sums to 0.2 and
		// fails, while index 1 sums to 0.7 and is returned. If all chances add up to no more than
		// rand, the result is null and the cell stays empty.
		float rand = Random.Range(0f, 1f);
		for (int i = 0; i < objectTypes.Count; i++) {
			float sum = 0f;
			for (int j = i; j >= 0; j--) {
				sum += objectTypes[j].chance;
			}
			if (sum > rand) {
				return objectTypes[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Each axis advances at most one step per frame in each direction, so a larger jump is caught
	/// up over later frames. Axes are handled in X, Z, Y order.
	/// </summary>
	void Update() {
		if (errorless && grid != null) {
            if (endlessAlongX) {
				if (transform.position.x >= lastCheckpoint.x + spawnDistance.x) {
					lastCheckpoint.x += spawnDistance.x; gridPos.x++;
					ShiftRight();
				}
				if (transform.position.x <= lastCheckpoint.x - spawnDistance.x) {
					lastCheckpoint.x -= spawnDistance.x; gridPos.x--;
					ShiftLeft();
				}
			}
			if (endlessAlongZ) {
				if (transform.position.z >= lastCheckpoint.z + spawnDistance.z) {
					lastCheckpoint.z += spawnDistance.z; gridPos.z++;
					ShiftForward();
				}
				if (transform.position.z <= lastCheckpoint.z - spawnDistance.z) {
					lastCheckpoint.z -= spawnDistance.z; gridPos.z--;
					ShiftBack();
				}
			}
			if (endlessAlongY) {
				if (transform.position.y >= lastCheckpoint.y + spawnDistance.y) {
					lastCheckpoint.y += spawnDistance.y; gridPos.y++;
					ShiftUp();
				}
				if (transform.position.y <= lastCheckpoint.y - spawnDistance.y) {
					lastCheckpoint.y -= spawnDistance.y; gridPos.y--;
					ShiftDown();
				}
			}
		}
	}

	public Vector3 min_off, max_off;
	public Vector3 min_rot, max_rot;

	public Vector3 GridToWorld(int x, int y, int z, Vector3 offset) {
        // gridPos adds the number of whole cells the grid has scrolled, so array index x maps to
        // world cell x + gridPos.x.
        return origin + new Vector3((x + gridPos.x) * spawnDistance.x + offset.x, (y + gridPos.y) * spawnDistance.y + offset.y, (z + gridPos.z) * spawnDistance.z + offset.z);
	}
	Vector3 GridToWorld(int x, int y, int z) {
        return GridToWorld(x, y, z, Vector3.zero);
	}

    public bool InBounds(Vector3 pos) {
        // Each limit is tested only when its use flag is set; a position fails if it breaks any
        // enabled limit.
        bool result = !((useMinX && pos.x < minX) || (useMaxX && pos.x > maxX) || (useMinY && pos.y < minY) || (useMaxY && pos.y > maxY) || (useMinZ && pos.z < minZ) || (useMaxZ && pos.z > maxZ));
        return result;
    }

	public void UpdateOrigin() {
        // Centres the grid on the transform. With a size of 6 and a spacing of 5, (6-1)*5/2 =
        // 12.5, so the cells run from -12.5 to +12.5.
        origin = transform.position - new Vector3(((gridSize.x - 1) * spawnDistance.x) / 2f, ((gridSize.y - 1) * spawnDistance.y) / 2f, ((gridSize.z - 1) * spawnDistance.z) / 2f) + originOffset;

    }

	void TryBuilding(int x, int y, int z) {
		// The cell is cleared first, so it stays null when no type is chosen or the position is
		// out of bounds.
		grid[x, y, z] = null;
		ObjectType type = ChooseObject();
        if (type != null) {
            Vector3 offset = new Vector3(Random.Range(-maxOffset.x, maxOffset.x), Random.Range(-maxOffset.y, maxOffset.y), Random.Range(-maxOffset.z, maxOffset.z));
           
            // Two random displacements are added: the symmetric ±maxOffset and the min_off to
            // max_off range.
            Vector3 position = GridToWorld(x, y, z, offset); position += new Vector3(Random.Range(min_off.x, max_off.x), Random.Range(min_off.y, max_off.y), Random.Range(min_off.z, max_off.z));
            Quaternion rotation = Quaternion.Euler(new Vector3(Random.Range( min_rot.x,max_rot.x), Random.Range(min_rot.y, max_rot.y), Random.Range(min_rot.z, max_rot.z)));
            if (InBounds(position)) {
                if (use_pool) {

                    // The pooled path looks up the prefab by its transform's name; both paths
                    // parent the new object under paret.
                    grid[x, y, z] =poolingSystem.InstantiateAPS(type.transform.name, position, rotation, paret).transform;
                    
                } else {
                    grid[x, y, z] = Instantiate(type.transform, position, rotation, paret.transform);
                }
            }
        }
	}

	void CheckErrors() {
	}

	/// <summary>
	/// Index i runs upward, so grid[i+1] is read before it is overwritten. Column 0 is despawned,
	/// the others slide down one, and the last column is rebuilt.
	/// </summary>
	void ShiftRight() {
		for (int i = 0; i < gridSize.x; i++) {
			for (int j = 0; j < gridSize.y; j++) {
				for (int k = 0; k < gridSize.z; k++) {
					if (i < (gridSize.x - 1)) {
						if (i == 0 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i + 1, j, k];
					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}

	/// <summary>
	/// This is the mirror of ShiftRight: i runs downward so grid[i-1] is still unmoved when read.
	/// The last column is despawned and column 0 is rebuilt.
	/// </summary>
	void ShiftLeft() {
		for (int i = (int)gridSize.x - 1; i >= 0; i--) {
			for (int j = 0; j < gridSize.y; j++) {
				for (int k = 0; k < gridSize.z; k++) {
					if (i > 0) {
						if (i == gridSize.x - 1 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i - 1, j, k];

					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scheme as ShiftRight along z: layer 0 is despawned and the last z layer is rebuilt.
	/// </summary>
	void ShiftForward() {
		for (int i = 0; i < gridSize.x; i++) {
			for (int j = 0; j < gridSize.y; j++) {
				for (int k = 0; k < gridSize.z; k++) {
					if (k < (gridSize.z - 1)) {
						if (k == 0 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i, j, k + 1];
					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs k downward to read grid[k-1] before it changes. The last z layer is despawned and layer
	/// 0 is rebuilt.
	/// </summary>
	void ShiftBack() {
		for (int i = 0; i < gridSize.x; i++) {
			for (int j = 0; j < gridSize.y; j++) {
				for (int k = (int)gridSize.z - 1; k >= 0; k--) {
					if (k > 0) {
						if (k == gridSize.z - 1 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i, j, k - 1];
					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scheme as ShiftRight along y: layer 0 is despawned and the top layer is rebuilt.
	/// </summary>
	void ShiftUp() {
		for (int i = 0; i < gridSize.x; i++) {
			for (int j = 0; j < gridSize.y; j++) {
				for (int k = 0; k < gridSize.z; k++) {
					if (j < (gridSize.y - 1)) {
						if (j == 0 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i, j + 1, k];
					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs j downward so grid[j-1] is read before it changes. The top layer is despawned and layer
	/// 0 is rebuilt.
	/// </summary>
	void ShiftDown() {
		for (int i = 0; i < gridSize.x; i++) {
			for (int j = (int)gridSize.y - 1; j >= 0; j--) {
				for (int k = 0; k < gridSize.z; k++) {
					if (j > 0) {
						if (j == gridSize.y - 1 && grid[i, j, k] != null) PoolingSystemExtensions.DestroyAPS(grid[i, j, k].gameObject);
						grid[i, j, k] = grid[i, j - 1, k];
					} else {
						TryBuilding(i, j, k);
					}
				}
			}
		}
	}
}

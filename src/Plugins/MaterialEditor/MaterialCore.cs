/*
 * Gathers the materials used by a model's node tree and reads or edits shader defines on them.
 * setModelNode stores the root, empties both maps and walks each protected child through
 * findModel, which records the material URL of every mesh part of every model and keeps one
 * material object per distinct URL. The define helpers walk a material's techniques and passes:
 * readers stop at the first non-null pass, writers touch every pass. saveMaterials reads
 * mModelNode, so setModelNode must have run first; it writes all collected materials into one
 * .matbin file through the global MaterialCache.
 */
using System;
using System.Collections.Generic;

namespace Editor.Plugins.MaterialEditor
{
    public class MaterialCore
    {
        /// <summary>
        /// One shared instance, so collected maps persist between callers until the next
        /// setModelNode or clearData.
        /// </summary>
        public static MaterialCore Singleton = new MaterialCore();

        /// <summary>
        /// Stays null until setModelNode receives a non-null node; saveMaterials dereferences it
        /// without a check.
        /// </summary>
        private dynamic mModelNode = null;
        /// <summary>
        /// Keyed by material URL; when several parts share a URL, only the first material object
        /// found is stored.
        /// </summary>
        protected Dictionary<string, dynamic> mMaterials = new Dictionary<string, dynamic>();
        /// <summary>
        /// Outer key is the model object, inner map goes from mesh-part index to material URL;
        /// parts whose material is null get no entry.
        /// </summary>
        protected Dictionary<dynamic, Dictionary<int, string>> mModels = new Dictionary<dynamic, Dictionary<int, string>>();

        public MaterialCore()
        {
        }

        ~MaterialCore()
        {

        }

        public void clearData()
        {
            this.mModels.Clear();
            this.mMaterials.Clear();
        }

        public Dictionary<string, dynamic> getModelMaterials()
        {
            return this.mMaterials;
        }

        /// <summary>
        /// A null argument returns early and leaves the previous node and collected data unchanged.
        /// The root itself is not scanned, only its protected children and their descendants.
        /// </summary>
        public void setModelNode(dynamic modelNode)
        {
            if (modelNode == null)
            {
                return;
            }
            this.mModelNode = modelNode;
            this.clearData();
            dynamic protectedChildren = this.mModelNode.getProtectedChildren();
            foreach (dynamic node in protectedChildren)
            {
                this.findModel(node);
            }
        }

        /// <summary>
        /// Depth-first walk: children are visited whether or not this node is 3D. Example: a model
        /// with three parts where part 1 has no material yields {0: urlA, 2: urlB}; a model with no
        /// materials gets no entry at all.
        /// </summary>
        protected void findModel(dynamic node)
        {
            if (node.isNode3D())
            {
                dynamic model = node.getModel();
                if (model != null)
                {
                    int meshPartCount = (int)model.getMeshPartCount();
                    for (int i = 0; i < meshPartCount; ++i)
                    {
                        dynamic material = model.getMaterial(i);
                        if (material != null)
                        {
                            if (!this.mModels.ContainsKey(model))
                            {
                                this.mModels[model] = new Dictionary<int, string>();
                            }
                            this.mModels[model][i] = material.getUrl();

                            if (!this.mMaterials.ContainsKey(material.getUrl()))
                            {
                                this.mMaterials[material.getUrl()] = material;
                            }
                        }
                    }
                }
            }
            dynamic children = node.getChildren();
            foreach (dynamic child in children)
            {
                this.findModel(child);
            }
        }

        /// <summary>
        /// Answers from the first non-null pass found, in technique then pass order; later passes
        /// are never consulted even if that first pass lacks the define. No passes gives false.
        /// </summary>
        public bool hasDefineInMaterial(dynamic material, string define)
        {
            if (material == null)
            {
                return false;
            }
            int techniqueCount = (int)material.getTechniqueCount();
            for (int i = 0; i < techniqueCount; ++i)
            {
                dynamic technique = material.getTechniqueByIndex(i);
                if (technique != null)
                {
                    int passCount = (int)technique.getPassCount();
                    for (int j = 0; j < passCount; ++j)
                    {
                        dynamic pass = technique.getPassByIndex(j);
                        if (pass != null)
                        {
                            return pass.hasDefine(define);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search as hasDefineInMaterial: the first non-null pass decides, and an empty string
        /// comes back when there is none.
        /// </summary>
        public string getDefineInMaterial(dynamic material, string define)
        {
            if (material == null)
            {
                return "";
            }
            int techniqueCount = (int)material.getTechniqueCount();
            for(int i = 0; i < techniqueCount; ++i)
            {
                dynamic technique = material.getTechniqueByIndex(i);
                if (technique != null)
                {
                    int passCount = (int)technique.getPassCount();
                    for (int j = 0; j < passCount; ++j)
                    {
                        dynamic pass = technique.getPassByIndex(j);
                        if (pass != null)
                        {
                            return pass.getDefine(define);
                        }
                    }
                }
            }
            return "";
        }

        public bool hasDefineInPass(dynamic pass,  string define)
        {
            if (pass == null)
            {
                return false;
            }

            return pass.hasDefine(define);
        }

        /// <summary>
        /// Unlike the overload above, uses material.getTechnique() instead of indexing techniques,
        /// and returns all defines of the first non-null pass.
        /// </summary>
        public string getDefineInMaterial(dynamic material)
        {
            if (material == null)
            {
                return "";
            }
            dynamic technique = material.getTechnique();
            if (technique == null)
            {
                return "";
            }
            int passCount = (int)technique.getPassCount();
            for (int j = 0; j < passCount; ++j)
            {
                dynamic pass = technique.getPassByIndex(j);
                if (pass != null)
                {
                    return pass.getDefines();
                }
            }
            return "";
        }

        /// <summary>
        /// An empty key is ignored; a null key throws on Length. The value is set on every non-null
        /// pass of every technique.
        /// </summary>
        public void setDefineInMaterial(string defineKey, string defineValue, dynamic material)
        {
            if (material == null || defineKey.Length <= 0)
            {
                return;
            }
            int techniqueCount = (int)material.getTechniqueCount();
            for(int i = 0; i < techniqueCount; ++i)
            {
                dynamic technique = material.getTechniqueByIndex(i);
                if (technique != null)
                {
                    int passCount = (int)technique.getPassCount();
                    for (int j = 0; j < passCount; ++j)
                    {
                        dynamic pass = technique.getPassByIndex(j);
                        if (pass != null)
                        {
                            pass.setDefine(defineKey, defineValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No key check here, so an empty key is passed to every pass's removeDefine.
        /// </summary>
        public void removeDefineInMaterial(string defineKey, dynamic material)
        {
            if (material == null)
            {
                return;
            }
            int techniqueCount = (int)material.getTechniqueCount();
            for (int i = 0; i < techniqueCount; ++i)
            {
                dynamic technique = material.getTechniqueByIndex(i);
                if (technique != null)
                {
                    int passCount = (int)technique.getPassCount();
                    for (int j = 0; j < passCount; ++j)
                    {
                        dynamic pass = technique.getPassByIndex(j);
                        if (pass != null)
                        {
                            pass.removeDefine(defineKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless the model node uses shared materials.
        /// </summary>
        public void saveMaterials()
        {
            if (!this.mModelNode.isUseSharedMaterial())
            {
                return;
            }

            string filePath = "";
            string url = "";
            // Empty table built by the global pack function and filled with insert, one entry per
            // collected material.
            dynamic table = EditorGlobal.Singleton.@global.table.pack.Call();
            foreach(KeyValuePair<string, dynamic> info in this.mMaterials)
            {
                // The file path comes from the first key in iteration order, cut at its first '.':
                // "models/hero.mat#body" gives "models/hero.matbin"; every material lands in that
                // one file.
                if(filePath.Length <= 0)
                {
                    string[] temp = info.Key.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    filePath = temp[0] + ".matbin";
                }
                // Reads the URL from the material itself rather than the key.
                url = info.Value.getUrl();
                // Each URL must contain a '#'. The part after it names the material inside the
                // file, so "models/hero.mat#body" becomes "models/hero.matbin#body". A URL without
                // '#' makes urlParts[1] throw.
                string[] urlParts = url.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                // setUrl changes the material in place, so after saving, mMaterials keys no longer
                // match their materials' URLs.
                info.Value.setUrl(filePath + "#" + urlParts[1]);
                EditorGlobal.Singleton.@global.table.insert.Call(table, info.Value);
            }
            // The table is saved under the derived path, then every material is removed from the
            // shared cache.
            EditorGlobal.Singleton.@global.cc.MaterialCache.getInstance().save(filePath, table);
            EditorGlobal.Singleton.@global.cc.MaterialCache.getInstance().removeAllMaterials();
        }

        /// <summary>
        /// Refreshes only when an animation editor currently exists.
        /// </summary>
        public void refreshAnimationEditor()
        {
            if (EditorUI.Singleton.animationEditor != null)
            {
                EditorUI.Singleton.animationEditor.refresh();
            }
        }
    }
}

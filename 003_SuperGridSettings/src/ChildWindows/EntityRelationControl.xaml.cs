/*
 * Runs a dialog that builds a FilterLookup from three linked combo boxes and appends it to the
 * selected setting's RelationsList. Choosing an item in AtributeCombx starts two chained
 * asynchronous metadata retrievals; their callbacks fill RelationShipCollection, which becomes
 * RelationCombx's source. Choosing a relation then retrieves the related entity's metadata, and
 * its callback fills SelectedrelationShipCollection, which becomes FilterCombx's source. The
 * callbacks share state through the metadata fields, so the relation step does nothing until the
 * attribute chain has stored selectedAttributeEntityMetadata.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SuperGridSettings.ViewModel;
using LANTEBEX.CRM.OrionService;
using System;
using System.Linq;

namespace SuperGridSettings.ChildWindows
{
    public partial class EntityRelationControl : ChildWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Options for FilterCombx; replaced on each relation selection and filled by
        /// RelationshipAttributeMetadata_Completed, with no two items sharing a SchemaName.
        /// </summary>
        private ObservableCollection<RelationshipMetadataBase> _SelectedrelationShipCollection;
        public ObservableCollection<RelationshipMetadataBase> SelectedrelationShipCollection
        {
            get { return _SelectedrelationShipCollection; }
            set
            {
                _SelectedrelationShipCollection = value;
                NotifyPropertyChanged("SelectedrelationShipCollection");
            }
        }
        /// <summary>
        /// ObjectTypeCode of the entity retrieved for the chosen relation, copied into RType on OK;
        /// it keeps its previous value until a new relation callback sets it.
        /// </summary>
        private int RelationTypeCode;
        /// <summary>
        /// Options for RelationCombx; replaced on each attribute selection and filled by
        /// selectedFormMetadata_Completed.
        /// </summary>
        private ObservableCollection<RelationshipMetadataBase> _relationShipCollection;
        public ObservableCollection<RelationshipMetadataBase> RelationShipCollection
        {
            get { return _relationShipCollection; }
            set
            {
                _relationShipCollection = value;
                NotifyPropertyChanged("RelationShipCollection");
            }
        }
        private SuperGridSettings.ViewModel.GetSettingsViewModel vm;
        /// <summary>
        /// Metadata of the ReferencedEntity of the AtributeCombx item, set by the first retrieval
        /// in the attribute chain.
        /// </summary>
        private EntityMetadata selectedAttributeEntityMetadata;
        /// <summary>
        /// Metadata of the ReferencingEntity of the AtributeCombx item, set by the second retrieval
        /// in the chain.
        /// </summary>
        private EntityMetadata selectedFormMetadata;
        /// <summary>
        /// Metadata of the entity the chosen relation points to, set by
        /// RelationshipAttributeMetadata_Completed.
        /// </summary>
        private EntityMetadata relationshipAttributeMetadata;

        public EntityRelationControl()
        {

            InitializeComponent();
            // Binds to the view model supplied by ViewModelLocator, whose SelectedSetting receives
            // the new relation on OK.
            vm = new ViewModelLocator().SGridSeetingviewModel;
            DataContext = vm;

        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // All three selections are required; otherwise a message is shown and the dialog stays
            // open.
            if (AtributeCombx.SelectedItem != null && RelationCombx.SelectedItem != null && FilterCombx.SelectedItem != null) 
            {
                string DependtAttr;
               
                FilterLookup AttributeRelation = new FilterLookup();
                // For a many-to-many relation the dependent attribute is the attribute item's
                // ReferencedEntity joined by "." to Entity2IntersectAttribute, e.g. "account" and
                // "contactid" give "account.contactid", and the relation name comes from the
                // relation itself rather than FilterCombx.
                if (RelationCombx.SelectedItem is ManyToManyRelationshipMetadata)
                {
                    DependtAttr = (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity + "." + (RelationCombx.SelectedItem as ManyToManyRelationshipMetadata).Entity2IntersectAttribute;
                    AttributeRelation.DependentAttributeName = DependtAttr;
                    AttributeRelation.RelationName = (RelationCombx.SelectedItem as ManyToManyRelationshipMetadata).SchemaName;
                }
                else
                {
                    // When the relation's referenced entity is the setting's own entity, the
                    // dependent attribute is prefixed with the relation's referencing entity;
                    // otherwise with the attribute item's referencing entity. Both cases take the
                    // relation's ReferencingAttribute and the FilterCombx schema name.
                    if ((RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity == vm.SelectedSetting.EntityMetadata.LogicalName)
                    {
                        DependtAttr = (RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingEntity + "." + (RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingAttribute;
                        AttributeRelation.RelationName = (FilterCombx.SelectedItem as OneToManyRelationshipMetadata).SchemaName;
                    }
                    else
                    {
                        DependtAttr = (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingEntity + "." + (RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingAttribute;
                        AttributeRelation.RelationName =(FilterCombx.SelectedItem as OneToManyRelationshipMetadata).SchemaName;
                    }
                    AttributeRelation.DependentAttributeName = DependtAttr;
                }
                // A null ReferencingAttribute is stored as an empty string.
                AttributeRelation.AttributeName = (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingAttribute != null ? (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingAttribute : "";
                AttributeRelation.RType = RelationTypeCode;
                AttributeRelation.EntityName = (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingEntity;
                    
               // IsChecked is a nullable bool, so both unchecked and indeterminate give 0.
               if(allowFilerCheckBox.IsChecked==true)
                   AttributeRelation.AllowFiltering = 1;
               else
               AttributeRelation.AllowFiltering = 0;

                // The lookup is added to the shared list before the dialog closes with a true
                // result.
                vm.SelectedSetting.RelationsList.Add(AttributeRelation);
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show("Please Select all Required Fields");
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void RelationCombx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           if(RelationCombx.SelectedItem!=null)
           {
               // A fresh collection is created for each non-null selection, so filter options from
               // the previous relation are not kept.
               SelectedrelationShipCollection = new ObservableCollection<RelationshipMetadataBase>();
               
                   // No retrieval starts until the attribute chain's first callback has stored
                   // selectedAttributeEntityMetadata.
                   if (selectedAttributeEntityMetadata != null)
                   {
                       // The target entity is ReferencedEntity for a one-to-many relation and
                       // Entity2LogicalName for a many-to-many one.
                       if (RelationCombx.SelectedItem is OneToManyRelationshipMetadata)
                           vm.Context.RetrieveEntityMetadata((RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity, RelationshipAttributeMetadata_Completed);
                       else
                           vm.Context.RetrieveEntityMetadata((RelationCombx.SelectedItem as ManyToManyRelationshipMetadata).Entity2LogicalName, RelationshipAttributeMetadata_Completed);
                   
               }
           }
        }

        private void AtributeCombx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          
                // The collection is replaced even when the selection is cleared; RelationCombx
                // picks it up only when selectedFormMetadata_Completed assigns it.
                RelationShipCollection = new ObservableCollection<RelationshipMetadataBase>();
                if (AtributeCombx.SelectedItem != null)
                {
                    // Starts the chain: this callback in turn retrieves the ReferencingEntity
                    // metadata.
                    vm.Context.RetrieveEntityMetadata((AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity, this.selectedAttributeEntityMetadata_Completed);
                }
            
        }

        /// <summary>
        /// Receives ExecuteCompletedEventArgs in the first parameter and takes the first result's
        /// value as the related entity's metadata.
        /// </summary>
        private void RelationshipAttributeMetadata_Completed(object e, object s)
        {
            OrganizationResponse res = ((ExecuteCompletedEventArgs)e).Result;

            if (res != null && res.Results.Count > 0)
            {
                relationshipAttributeMetadata = res.Results[0].Value as EntityMetadata;
                if (relationshipAttributeMetadata != null && selectedAttributeEntityMetadata != null)
                {
                    RelationTypeCode = relationshipAttributeMetadata.ObjectTypeCode.Value;
                    // Gathers three groups of relations, skipping any whose ReferencingAttribute
                    // is "masterid" and any whose SchemaName is already present.
                    if (selectedAttributeEntityMetadata.ManyToOneRelationships.Count > 0)
                    {
                        // First group: the attribute entity's many-to-one relations that point at
                        // the chosen relation's referencing entity.
                        foreach (OneToManyRelationshipMetadata oneTomany in selectedAttributeEntityMetadata.ManyToOneRelationships)
                        {
                            if (oneTomany.ReferencedEntity == (RelationCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingEntity && oneTomany.ReferencingAttribute != "masterid")
                            {
                                if (SelectedrelationShipCollection.Count(i => i.SchemaName == oneTomany.SchemaName) == 0)
                                {
                                    SelectedrelationShipCollection.Add(oneTomany);
                                }
                            }
                        }
                        // Second group: the related entity's one-to-many relations whose
                        // referencing entity is the attribute item's ReferencedEntity; the final
                        // inequality excludes self-referencing relations.
                        foreach (OneToManyRelationshipMetadata oneTomany in relationshipAttributeMetadata.OneToManyRelationships)
                        {

                            if ((oneTomany.ReferencingEntity == (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity || oneTomany.ReferencedEntity == oneTomany.ReferencingEntity) && oneTomany.ReferencedEntity != oneTomany.ReferencingEntity && oneTomany.ReferencingAttribute != "masterid")
                            {
                                if (SelectedrelationShipCollection.Count(i => i.SchemaName == oneTomany.SchemaName) == 0)
                                {
                                    SelectedrelationShipCollection.Add(oneTomany);
                                }
                            }
                        }
                        // Third group: the related entity's many-to-one relations that point at
                        // the attribute item's ReferencedEntity.
                        foreach (OneToManyRelationshipMetadata oneTomany in relationshipAttributeMetadata.ManyToOneRelationships)
                        {
                            if (oneTomany.ReferencedEntity == (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencedEntity && oneTomany.ReferencingAttribute != "masterid")
                            {
                                if (SelectedrelationShipCollection.Count(i => i.SchemaName == oneTomany.SchemaName) == 0)
                                {
                                    SelectedrelationShipCollection.Add(oneTomany);
                                }
                            }
                        }
                    }
                }
            }
            // Assigned even when nothing was collected or the response was empty, which leaves
            // FilterCombx with an empty list.
            FilterCombx.ItemsSource = SelectedrelationShipCollection;
        }

        /// <summary>
        /// First callback in the attribute chain; stores the referenced entity's metadata and then
        /// starts the retrieval for the referencing entity.
        /// </summary>
        private void selectedAttributeEntityMetadata_Completed(object e, object s)
        {
            OrganizationResponse  res = ((ExecuteCompletedEventArgs)e).Result;

            if (res != null && res.Results.Count > 0)
            {
                selectedAttributeEntityMetadata = res.Results[0].Value as EntityMetadata;
                vm.Context.RetrieveEntityMetadata((AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingEntity, this.selectedFormMetadata_Completed);
            }
        }
        /// <summary>
        /// Second callback; combines both retrieved metadata sets to build the relation options.
        /// </summary>
        private void selectedFormMetadata_Completed(object e, object s)
        {
            OrganizationResponse res = ((ExecuteCompletedEventArgs)e).Result;

            if (res != null && res.Results.Count > 0)
            {
                selectedFormMetadata = res.Results[0].Value as EntityMetadata;
                if (selectedFormMetadata != null && selectedAttributeEntityMetadata != null)
                {
                    if (selectedAttributeEntityMetadata.ManyToOneRelationships.Count > 0)
                    {
                        // Adds the form entity's own non-self-referencing many-to-one relations,
                        // leaving out the one for the attribute already chosen in AtributeCombx.
                        foreach (OneToManyRelationshipMetadata oneTomany in selectedFormMetadata.ManyToOneRelationships)
                        {
                            if (oneTomany.ReferencingEntity != oneTomany.ReferencedEntity && oneTomany.ReferencingEntity == selectedFormMetadata.LogicalName && oneTomany.ReferencingAttribute != (AtributeCombx.SelectedItem as OneToManyRelationshipMetadata).ReferencingAttribute)
                            {
                                if (!RelationShipCollection.Contains(oneTomany))
                                    RelationShipCollection.Add(oneTomany);
                            }
                        }
                         // Adds one-to-many relations pointing at a third entity, or at any entity
                         // the attribute entity also references; the else branch adds those
                         // pointing at the attribute entity. A self-relation on the form entity is
                         // therefore kept only if the attribute entity references the form entity.
                         foreach (OneToManyRelationshipMetadata oneTomany in selectedFormMetadata.OneToManyRelationships)
                        {
                            if ((oneTomany.ReferencingEntity != selectedAttributeEntityMetadata.LogicalName && oneTomany.ReferencingEntity != selectedFormMetadata.LogicalName) ||( selectedAttributeEntityMetadata.ManyToOneRelationships.Count(r=>r.ReferencedEntity==oneTomany.ReferencingEntity)>0))
                            {
                                 if (!RelationShipCollection.Contains(oneTomany))
                                    RelationShipCollection.Add(oneTomany);
                            }else if (oneTomany.ReferencingEntity == selectedAttributeEntityMetadata.LogicalName)
                            {
                                if (!RelationShipCollection.Contains(oneTomany))
                                    RelationShipCollection.Add(oneTomany);
                            }
                        }
                    }
                }
                // Assigned only when the response has results, so a failed retrieval leaves
                // RelationCombx's previous source in place.
                RelationCombx.ItemsSource = RelationShipCollection;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the bound collection properties.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

    }
}

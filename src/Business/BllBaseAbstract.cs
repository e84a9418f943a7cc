using MELRAVEX_DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VELRILOR.Business
{
    /// <summary>
    /// Tablo ve view'lar için ortak işlemler; her çağrı kendi kısa ömürlü bağlamını açar, böylece
    /// bir TransactionScope birden çok çağrıyı kapsar.
    /// </summary>
    public abstract class BllBaseAbstract<T> where T : class
    {
        public List<T> GetAll()
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                return db.Set<T>().ToList();
            }
        }

        /// <summary>
        /// Filtre veritabanında uygulanır
        /// </summary>
        public List<T> GetAll(Expression<Func<T, bool>> filtre)
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                return db.Set<T>().Where(filtre).ToList();
            }
        }

        /// <summary>
        /// Kaydı ekler; yeni ID nesneye yazılır
        /// </summary>
        public bool Add(T entity)
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                db.Set<T>().Add(entity);
                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Başka bir bağlamda okunmuş kaydın tüm alanlarını günceller
        /// </summary>
        public void Update(T entity)
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                db.Set<T>().Update(entity);
                db.SaveChanges();
            }
        }
    }
}
